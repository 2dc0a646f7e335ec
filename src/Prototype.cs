/*
 * A menu screen that keeps all of the base MenuScreen behaviour unchanged.
 */
using UnityEngine;

public class Prototype : MenuScreen {
	
}
