using UnityEngine;

/// <summary>
/// In-game panel that starts the zone to play, as a new game or from the saved progress.
/// </summary>
public class GamePanel : MonoBehaviour {
	public static GamePanel instance;
	public Zone zone;

	void Awake(){
		instance = this;
	}

	public void StartGame(){
		transform.parent.gameObject.SetActive(true);
		MainUiCamera.instance.UICamListenerOFF();
		zone.Init(true);
	}

	/// <summary>
	/// Restores the progress saved in PlayerPrefs: gotBagOnce (1 = true), each quest's state under
	/// its name and each done objective under "quest/objective" = 1; then starts the game.
	/// </summary>
	public void LoadGame(){
		InventoryManager.instance.gotBagOnce = PlayerPrefs.GetInt("gotBagOnce") == 1;
		foreach(Quest quest in QuestManager.instance.quests.Values){
			quest.CurrState = (QuestState)PlayerPrefs.GetInt(quest.name);
			foreach(string objective in quest.objectives){
				if(PlayerPrefs.GetInt(quest.name + "/" + objective) == 1){
					quest.completedObjectives.Add(objective);
				}
			}
		}
		StartGame();
	}
}
