using System.Collections.Generic;

public class Quest {
	public string name;
	public QuestState CurrState = QuestState.NotStarted;
	public string[] objectives;
	public List<string> completedObjectives = new List<string>();

	public bool IsObjectiveComplete(string objective){
		return completedObjectives.Contains(objective);
	}
}
