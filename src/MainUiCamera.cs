/*
 * Holds the UI camera and a child sprite named BlackSprite that acts as a full-screen black
 * overlay, tweened with DOTween to fade the view. Enabling the object starts from black and fades
 * in over one second, and disabling it clears the overlay.
 */
using UnityEngine;
using DG.Tweening;

public class MainUiCamera : MonoBehaviour {
	public static MainUiCamera instance;
	Camera theCamera;
	UICamera theUICamera;
	SpriteRenderer fadeSprite;
	FMODUnity.StudioListener fmodListener;

	void Awake(){
		instance = this;
		theCamera = gameObject.GetComponent<Camera>();
		theUICamera = gameObject.GetComponent<UICamera>();
		// If no child is named BlackSprite, fadeSprite stays null and the fade and alpha methods
		// throw.
		foreach(Transform child in instance.transform) {
			if(child.name == "BlackSprite"){
				fadeSprite = child.gameObject.GetComponent<SpriteRenderer>();
			} 
		}
		
	}
	void OnEnable(){
		if(fadeSprite != null){
			fadeSprite.color = new Color(0f, 0f, 0f, 1f);
			ScreenFadeIn(1f);
		}		
	}
	void OnDisable(){
		if(fadeSprite != null){
			fadeSprite.color = new Color(0f, 0f, 0f, 0f);
		}
	}

	public Camera GetCamera(){
		return theCamera;
	}

	public UICamera GetUICamera(){
		return theUICamera;
	}

	public void UICamListenerOFF(){
		fmodListener = gameObject.GetComponent<FMODUnity.StudioListener>();
		fmodListener.enabled = false;
	}

	/// <summary>
	/// true makes the overlay opaque black and false makes it fully clear, with no tween.
	/// </summary>
	public void SetScreenAlpha(bool setAlpha){
		if(setAlpha){
			fadeSprite.color = new Color(0f, 0f, 0f, 1f);
		} else {
			fadeSprite.color = new Color(0f, 0f, 0f, 0f);
		}
	}

	public void ScreenFadeIn(float fadetime){
		// The colour is reset before tweening, so each fade runs the full range in the given time
		// whatever the current alpha is.
		fadeSprite.color = new Color(0f, 0f, 0f, 1f);
		fadeSprite.DOFade(0f, fadetime).SetEase(Ease.InOutSine);		
	}

	public void ScreenFadeOut(float fadetime){		
		// Starts from fully clear and tweens to opaque.
		fadeSprite.color = new Color(0f, 0f, 0f, 0f);
		fadeSprite.DOFade(1f, fadetime).SetEase(Ease.InOutSine);
	}
}
