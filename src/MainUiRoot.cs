/*
 * Sets up the UI root at Awake: it initialises the in-game UI, the main menu and the game-over
 * manager, in that order. It also tweens or sets the alpha of the root panel. The main menu's
 * static instance exists only after this Awake has run.
 */
using UnityEngine;
using DG.Tweening;

public class MainUiRoot : MonoBehaviour {
	
	public static MainUiRoot instance;
	UIRoot theRoot;

	Tweener panelAlphaTween;
	UIPanel thePanel;

	void Awake(){
		instance = this;
		theRoot = gameObject.GetComponent<UIRoot>();
		transform.Find("InGameUI").gameObject.GetComponent<InGameUI>().Init();
		transform.Find("MainMenu").gameObject.GetComponent<MainMenuManager>().Init();
		transform.Find("GameOverScreenManager").gameObject.GetComponent<GameOverScreenManager>().Init();
		thePanel = gameObject.GetComponent<UIPanel>();
	}

	public UIRoot GetUIRoot(){
		return theRoot;
	}

	public void TweenAlpha(float newAlpha, float tweenTime, Ease easeType = Ease.Linear, float delayTime = 0f){
		// The previous tween is killed so that two tweens never write the panel alpha at once.
		if(panelAlphaTween != null){
			panelAlphaTween.Kill();
		}
		panelAlphaTween = DOTween.To(()=> thePanel.alpha, x=> thePanel.alpha = x, newAlpha, tweenTime).SetDelay(delayTime).SetEase(easeType);
	}

	public void SetAlpha(float newAlpha){
		// Killing a running tween stops it from overwriting the value set here on its next step.
		if(panelAlphaTween != null){
			panelAlphaTween.Kill();
		}
		thePanel.alpha = newAlpha;
	}
	
}
