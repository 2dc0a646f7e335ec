/*
 * Goes back to the screen named TitleScreen on click or on the jump, interact or Return input.
 */
using UnityEngine;

public class ReturnToMenu : MonoBehaviour {
	void OnClick(){
		MainMenuManager.instance.SwitchToScreen("TitleScreen");
	}
	private void Update(){
		if(Input.GetButtonDown("JUMP/ACTION") || Input.GetButtonDown("INTERACT") || Input.GetKeyDown (KeyCode.Return)){		
			MainMenuManager.instance.SwitchToScreen("TitleScreen");
		}
	}
}
