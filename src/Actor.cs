using UnityEngine;

/// <summary>
/// Base of the player and the NPCs.
/// </summary>
public class Actor : MonoBehaviour {

}
