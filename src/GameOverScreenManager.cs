using UnityEngine;

public class GameOverScreenManager : MonoBehaviour {
	public void Init(){
		gameObject.SetActive(false);
	}
}
