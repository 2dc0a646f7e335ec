/*
 * Switches the menu to the screen named Credits, plays the select sound and starts the credits.
 */
using UnityEngine;

public class PlayCredits : Button {
	void OnClick(){
		MainMenuManager.instance.SwitchToScreen("Credits");
		FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected", new Vector3());
		// Runs even when SwitchToScreen ignored the request, for example when Credits is already
		// showing.
		Credits.instance.StartCredits();
	}
	public override void FakeClick(){
		MainMenuManager.instance.SwitchToScreen("Credits");	
		FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected", new Vector3());
		Credits.instance.StartCredits();		
	}
}
