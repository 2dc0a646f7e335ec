using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the quests read from Resources/quests: one a line, "name" or "name: objective, objective".
/// </summary>
public class QuestManager : MonoBehaviour {
	public static QuestManager instance;
	public Dictionary<string, Quest> quests = new Dictionary<string, Quest>();

	void Awake(){
		instance = this;
		foreach(string line in Resources.Load<TextAsset>("quests").text.Split('\n')){
			string[] parts = line.Split(':');
			if(parts[0].Trim() == string.Empty){
				continue;
			}
			Quest quest = new Quest();
			quest.name = parts[0].Trim();
			quest.objectives = parts.Length > 1 ? System.Array.ConvertAll(parts[1].Split(','), o => o.Trim()) : new string[0];
			quests.Add(quest.name, quest);
		}
	}

	/// <summary>
	/// An unknown name throws.
	/// </summary>
	public Quest GetQuestByName(string questName){
		return quests[questName];
	}
}
