/*
 * Keeps the menu screens found under this object and shows one of them at a time. Init must run
 * before the other methods, and it also sets the static instance that the buttons call.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuManager : MonoBehaviour {

	public static MainMenuManager instance;
	Dictionary<string, MenuScreen> menuDictionary = new Dictionary<string, MenuScreen>(); 
	MenuScreen activeScreen;

	bool isTransitioning = false;

	public string firstScreen;

	public void Init () {
		instance = this;
		MenuScreen[] screens = gameObject.GetComponentsInChildren<MenuScreen>();
		for(int i = 0; i < screens.Length; ++i){
			screens[i].Init();
			// Screens are keyed by their GameObject name, not MenuName. A duplicate name throws
			// ArgumentException.
			menuDictionary.Add(screens[i].name, screens[i]);
			screens[i].gameObject.SetActive(false);
		}
		// If firstScreen is not a key, activeScreen is null and the next call throws.
		menuDictionary.TryGetValue(firstScreen, out activeScreen);
		activeScreen.TransitionIn();
	}

	public void SwitchToScreen(string screenName){
		// Does nothing when the named screen is already showing or is not registered.
		if(isTransitioning || (activeScreen != null && activeScreen.name == screenName) || !menuDictionary.ContainsKey(screenName)){
			return;
		}
		if(activeScreen != null){			
			activeScreen.TransitionOut();
		}		
		activeScreen = menuDictionary[screenName];
		activeScreen.TransitionIn();
	}

	/// <summary>
	/// Swaps screens instantly, without transitions. An unknown name throws KeyNotFoundException.
	/// </summary>
	public void ForceScreenInPlace(string screenName){
		if(activeScreen != null){
			activeScreen.gameObject.SetActive(false);
		}
		isTransitioning = false;
		activeScreen = menuDictionary[screenName];
		activeScreen.gameObject.SetActive(true);
		activeScreen.SetInPlace();
	}

	public void DisableMenus(){		
		gameObject.SetActive(false);
	}
}
