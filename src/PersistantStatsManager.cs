using UnityEngine;
using System.Collections;

public class PersistantStatsManager : MonoBehaviour {
	public static PersistantStatsManager instance;
	public int medication = 100;
	public float secondsPerMedsDecrease = 10f;

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// Lowers the medication by amount every seconds while any is left.
	/// </summary>
	public IEnumerator ReduceMedicationOverTime(float seconds, int amount){
		while(medication > 0){
			yield return new WaitForSeconds(seconds);
			medication -= amount;
		}
	}
}
