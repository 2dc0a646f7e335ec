using UnityEngine;

/// <summary>
/// Base of the menu buttons; FakeClick presses the button as a click does.
/// </summary>
public class Button : MonoBehaviour {
	public virtual void FakeClick(){
		SendMessage("OnClick");
	}
}
