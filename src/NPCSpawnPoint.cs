using UnityEngine;

public class NPCSpawnPoint : MonoBehaviour {
	public NPC AttatchedNPC;
}
