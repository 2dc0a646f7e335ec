using UnityEngine;

/// <summary>
/// A room of a zone, named by its GameObject; its doors are kept at Init so they still answer once
/// the room is switched off.
/// </summary>
public class Room : MonoBehaviour {
	Door[] doors;

	public void Init(){
		doors = gameObject.GetComponentsInChildren<Door>();
	}

	public Door[] GetDoors(){
		return doors;
	}

	public Door GetDoorByName(string doorName){
		return System.Array.Find(doors, door => door.name == doorName);
	}

	public string GetRoomName(){
		return gameObject.name;
	}

	public Transform GetTransform(){
		return transform;
	}

	public void SetRenderersEnabled(bool renderersEnabled){
		foreach(Renderer theRenderer in gameObject.GetComponentsInChildren<Renderer>()){
			theRenderer.enabled = renderersEnabled;
		}
	}

	public void RoomAwake(){
		gameObject.GetComponent<CustomLightingManager>().Init();
	}
}
