using UnityEngine;

public class CustomLightingManager : MonoBehaviour {
	public Color ambientColor = Color.white;

	public void Init(){
		RenderSettings.ambientLight = ambientColor;
	}
}
