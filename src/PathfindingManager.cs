using UnityEngine;

public class PathfindingManager : MonoBehaviour {
	public static PathfindingManager instance;

	void Awake(){
		instance = this;
	}

	public void UpdatePathfinding(){
		AstarPath.active.Scan();
	}
}
