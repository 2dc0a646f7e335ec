/*
 * Base for menu screens. Init caches the transform and UIPanel and must run before TransitionIn or
 * TransitionOut. The default transitions show or hide the screen instantly, and SetInPlace does
 * nothing.
 */
using UnityEngine;

public class MenuScreen : MonoBehaviour {
	public string MenuName;
	protected Transform theTransform;
	protected UIPanel thePanel;

	public virtual void Init () {
		theTransform = transform;
		thePanel = transform.GetComponent<UIPanel>();
	}

	public virtual void SetInPlace(){
		
	}

	public virtual void TransitionIn(){
		gameObject.SetActive(true);
		thePanel.alpha = 1f;
	}

	public virtual void TransitionOut(){
		gameObject.SetActive(false);
		thePanel.alpha = 0f;
	}
}
