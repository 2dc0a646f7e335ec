using UnityEngine;

public class InventoryManager : MonoBehaviour {
	public static InventoryManager instance;
	public bool gotBagOnce = false;

	void Awake(){
		instance = this;
	}
}
