using UnityEngine;

/// <summary>
/// An NPC spawned in a room; it runs only while its room is awake.
/// </summary>
public class NPC : Actor {
	Vector3 spawnPosition;

	public void Init(Room spawnRoom, bool awake){
		spawnPosition = transform.position;
		enabled = awake;
	}

	public void RoomSleep(){
		enabled = false;
	}

	public void RoomAwake(){
		enabled = true;
	}

	public void RoomActivate(){
		transform.position = spawnPosition;
	}
}
