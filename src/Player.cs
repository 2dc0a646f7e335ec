using UnityEngine;
using System.Collections;

public class Player : Actor {
	public static Player instance;
	public SpriteRenderer castShadow;
	BoxCollider2D boxCollider;

	void Awake(){
		instance = this;
		boxCollider = gameObject.GetComponent<BoxCollider2D>();
	}

	public BoxCollider2D GetBoxCollider(){
		return boxCollider;
	}

	/// <summary>
	/// Puts the player at newPosition at the darkest point of the fade and ends the zone's room
	/// transition when it is over.
	/// </summary>
	public void MovePlayerToNewRoom(Vector3 newPosition, float transitionTime, float transitionDelay){
		StartCoroutine(MoveToNewRoom(newPosition, transitionTime, transitionDelay));
	}

	IEnumerator MoveToNewRoom(Vector3 newPosition, float transitionTime, float transitionDelay){
		yield return new WaitForSeconds(transitionTime * 0.5f + transitionDelay);
		transform.position = newPosition;
		yield return new WaitForSeconds(transitionTime * 0.5f);
		GamePanel.instance.zone.RoomTransitionComplete();
	}
}
