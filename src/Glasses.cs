using UnityEngine;

/// <summary>
/// The glasses overlay, moved over the active room.
/// </summary>
public class Glasses : MonoBehaviour {
	public static Glasses instance;

	void Awake(){
		instance = this;
	}

	public void MoveGlasses(Vector3 newPosition){
		transform.position = newPosition;
	}
}
