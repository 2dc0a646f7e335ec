// Stand-in for NGUI, the UI library: only the members that the game's scripts call. It draws
// nothing; a click reaches a button as NGUI delivers it, by SendMessage("OnClick").
using UnityEngine;

public class UIRoot : MonoBehaviour {}

public class UIPanel : MonoBehaviour {
	public float alpha = 1f;
}

public class UICamera : MonoBehaviour {}

public class UILabel : MonoBehaviour {
	public string text = string.Empty;
}
