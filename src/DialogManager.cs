using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the dialog lines of Resources/dialog ("key=line" a line) in its label over an actor.
/// </summary>
public class DialogManager : MonoBehaviour {
	public static DialogManager instance;
	public bool isDialogBeingShown = false;
	public UILabel label;
	public float autoFinishTime = 3f;
	Dictionary<string, string> lines = new Dictionary<string, string>();
	System.Action onFinish;

	void Awake(){
		instance = this;
		foreach(string line in Resources.Load<TextAsset>("dialog").text.Split('\n')){
			int split = line.IndexOf('=');
			if(split > 0){
				lines.Add(line.Substring(0, split), line.Substring(split + 1).Trim());
			}
		}
	}

	public void DisplayRoamingDialog(string key, Actor[] actors, bool autoFinish, System.Action finished){
		CancelInvoke("FinishDialog");
		label.text = lines[key];
		label.transform.position = actors[0].transform.position + Vector3.up * 2f;
		isDialogBeingShown = true;
		onFinish = finished;
		if(autoFinish){
			Invoke("FinishDialog", autoFinishTime);
		}
	}

	public void FinishDialog(){
		CancelInvoke("FinishDialog");
		label.text = string.Empty;
		isDialogBeingShown = false;
		if(onFinish != null){
			onFinish();
		}
	}
}
