/*
 * A menu button that plays the select sound and fades the screen to black over one second. It then
 * clears the fade, hides the menus and loads the game. The once flag ignores further presses until
 * that coroutine has finished.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// load button, transitioning to the in-game UI, plus loading the game. 
/// </summary>
public class LoadButton : Button {

	bool once = false;
	

	void OnClick(){
		if(!once){
			once = true;
			FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected", new Vector3());
			StartCoroutine(loadGameOnce());
		}		
	}
	public override void FakeClick(){
		if(!once){
			once = true;
			FMODUnity.RuntimeManager.PlayOneShot("event:/Menus/OptionSelected", new Vector3());
			StartCoroutine(loadGameOnce());
		}
	}
	IEnumerator loadGameOnce(){
		MainUiCamera.instance.ScreenFadeOut(1f);
		// The wait matches the one-second fade, so the menus are hidden only when the screen is
		// fully black.
		yield return new WaitForSeconds(1f);
		MainUiCamera.instance.SetScreenAlpha(false);
		MainMenuManager.instance.DisableMenus();
		GamePanel.instance.LoadGame();
		once = false;
	}
}
