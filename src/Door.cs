using UnityEngine;

/// <summary>
/// A door of a room, joined to ConnectingDoor in ConnectingRoom; the player walking into its
/// trigger moves the zone to that room.
/// </summary>
public class Door : MonoBehaviour {
	public string ConnectingRoom;
	public string ConnectingDoor;
	public Vector3 entranceOffset;
	public float transitionTime = 1f;
	public float transitionDelay = 0f;
	public Sprite openSprite;
	public Sprite closedSprite;

	void OnTriggerEnter2D(Collider2D other){
		if(other.GetComponent<Player>() != null){
			GetComponentInParent<Zone>().TransitionRooms(ConnectingRoom, name, ConnectingDoor, transitionTime, transitionDelay);
		}
	}

	public Transform GetTransform(){
		return transform;
	}

	public Transform GetExitPoint(){
		return transform.Find("ExitPoint");
	}

	public Vector3 GetColliderCenterWorldPosition(){
		return gameObject.GetComponent<BoxCollider2D>().bounds.center;
	}

	public void SetDoorToOpen(){
		gameObject.GetComponent<SpriteRenderer>().sprite = openSprite;
	}

	public void CloseAnimation(float delay){
		Invoke("SetDoorToClosed", delay);
	}

	void SetDoorToClosed(){
		gameObject.GetComponent<SpriteRenderer>().sprite = closedSprite;
	}
}
