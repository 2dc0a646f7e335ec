using UnityEngine;

/// <summary>
/// The in-game UI, hidden until a game starts.
/// </summary>
public class InGameUI : MonoBehaviour {
	public void Init(){
		gameObject.SetActive(false);
	}
}
