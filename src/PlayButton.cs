/*
 * A menu button that plays the select sound and fades to black over one second. It then clears the
 * fade, hides the menus and starts a new game. The once flag blocks repeat presses until that has
 * run.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// play button, transitioning to the in-game UI, plus starting the game. 
/// </summary>
public class PlayButton : Button {

	bool once = false;

	void OnClick(){
		if(!once){
			once = true;
			FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected", new Vector3());
			StartCoroutine(startGameOnce());
		}		
	}
	public override void FakeClick(){
		if(!once){
			once = true;
			FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected", new Vector3());
			StartCoroutine(startGameOnce());
		}
	}
	IEnumerator startGameOnce(){
		MainUiCamera.instance.ScreenFadeOut(1f);
		// The wait matches the fade, so the game starts only once the screen is fully black.
		yield return new WaitForSeconds(1f);
		MainUiCamera.instance.SetScreenAlpha(false);
		MainMenuManager.instance.DisableMenus();
		GamePanel.instance.StartGame();
		once = false;
	}
}
