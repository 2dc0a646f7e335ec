/*
 * A Zone subclass that adds nothing, so it behaves exactly like Zone.
 */
using UnityEngine;

public class PlayerHouse : Zone {



}
