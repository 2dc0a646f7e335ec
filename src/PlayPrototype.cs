/*
 * Switches the menu to the screen named Prototype and plays the select sound.
 */
using UnityEngine;

public class PlayPrototype : Button {
	void OnClick(){
		MainMenuManager.instance.SwitchToScreen("Prototype");
		FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected", new Vector3());
	}
	public override void FakeClick(){
		MainMenuManager.instance.SwitchToScreen("Prototype");	
		FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected", new Vector3());		
	}
}
