// Stand-in for A* Pathfinding's AstarPath: no graph is built; it only counts the scans asked of it.
using UnityEngine;

public class AstarPath : MonoBehaviour {
	public static AstarPath active;
	public int scanCount;

	void Awake(){
		active = this;
	}

	public void Scan(){
		scanCount++;
	}
}
