using UnityEngine;
using System.Collections.Generic;

public class NPCManager : MonoBehaviour {
	public static NPCManager instance;
	Dictionary<string, List<NPC>> roomNPCs = new Dictionary<string, List<NPC>>();

	void Awake(){
		instance = this;
	}

	public void AddNPCToRoom(NPC npc, string roomName){
		if(!roomNPCs.ContainsKey(roomName)){
			roomNPCs.Add(roomName, new List<NPC>());
		}
		roomNPCs[roomName].Add(npc);
	}

	public NPC[] GetAllNPCsInRoom(string roomName){
		List<NPC> npcs;
		return roomNPCs.TryGetValue(roomName, out npcs) ? npcs.ToArray() : new NPC[0];
	}
}
