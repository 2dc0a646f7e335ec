using UnityEngine;

public class LightningStrike : MonoBehaviour {
	public int strikeCounter = 0;
}
