/*
 * Owns the rooms under this object and moves the player between them. Init registers each room by
 * its room name, can spawn NPCs at spawn points, hides every room except StartingRoom, then builds
 * the AudioMap and rescans pathfinding. TransitionRooms starts a room change in steps. It shows
 * the target room with renderers off and moves the player next to the entering door. At half the
 * transition time plus the delay, SwapRooms turns the renderers over and wakes the room and its
 * NPCs. RoomTransitionComplete then puts the previous room's NPCs to sleep and deactivates that
 * room. activeRoom and prevRoom carry the state between these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Zone : MonoBehaviour {

	public string StartingRoom;
	Room activeRoom;
	/// <summary>
	/// Set by TransitionRooms and cleared by RoomTransitionComplete; it must not be null when
	/// TransitionRooms looks up the exiting door.
	/// </summary>
	Room prevRoom;
	/// <summary>
	/// Keyed by Room.GetRoomName(). The same name twice throws ArgumentException in Init.
	/// </summary>
	Dictionary<string, Room> RoomBank = new Dictionary<string, Room>();

	public AudioMap audioMap;

	public CustomLightingManager StartingCustomLightingManager;

	public void Init(bool loadNPCs){
		Room[] roomArray = gameObject.GetComponentsInChildren<Room>();
		for(int i = 0; i < roomArray.Length; ++i){
			// Each room is initialised before its name is read and before AudioMap reads its
			// doors.
			roomArray[i].Init();
			RoomBank.Add(roomArray[i].GetRoomName(), roomArray[i]);
			if(loadNPCs){	
				NPCSpawnPoint[] spawnPoints = roomArray[i].gameObject.GetComponentsInChildren<NPCSpawnPoint>();
				for(int j = 0; j < spawnPoints.Length; ++j){
					// Each spawn point yields a copy of its NPC at the point's position and
					// rotation.
					GameObject newObj = (GameObject)Instantiate(spawnPoints[j].AttatchedNPC.gameObject, spawnPoints[j].transform.position, spawnPoints[j].transform.rotation);
					// Keeps the template's name, which the Bag check below compares against.
					newObj.name = spawnPoints[j].AttatchedNPC.gameObject.name;
					// The spawn point sits under this room, so its parent does too, and the NPC is
					// deactivated along with the room.
					newObj.transform.parent = spawnPoints[j].transform.parent;
					newObj.layer = LayerMask.NameToLayer("NPC");
					NPC newNPC = newObj.GetComponent<NPC>();
					newNPC.Init(roomArray[i], false);
					NPCManager.instance.AddNPCToRoom(newNPC, roomArray[i].GetRoomName());
					// After the bag has been picked up once, the spawned Bag object starts
					// disabled.
					if(InventoryManager.instance.gotBagOnce){
						if(newObj.name == "Bag"){
							newObj.SetActive(false);
						}
					}
				}
			}
			// Only the room named StartingRoom stays active and is woken. If none matches,
			// activeRoom stays null and the lighting manager is not initialised.
			if(roomArray[i].GetRoomName() != StartingRoom){
				roomArray[i].gameObject.SetActive(false);
			} else {
				activeRoom = roomArray[i];
				activeRoom.RoomAwake();
				Glasses.instance.MoveGlasses(activeRoom.GetTransform().position);
				StartingCustomLightingManager.Init();
			}
		}
		// Built only after the loop, once every room has been initialised and registered.
		audioMap = new AudioMap(ref RoomBank);
		AstarPath.active.Scan();
		// Once the quest Wake Up is complete, the medication reduction coroutine starts and free
		// camera is turned off.
		if(QuestManager.instance.GetQuestByName("Wake Up").CurrState == QuestState.Complete){
			StartCoroutine(PersistantStatsManager.instance.ReduceMedicationOverTime(PersistantStatsManager.instance.secondsPerMedsDecrease, 1));
			GameCamera.instance.FreeCam = false;
		}
	}

	public void RemoveZone(){
		Destroy(gameObject);
	}

	public string GetZoneName(){
		return gameObject.name;
	}

	/// <summary>
	/// targetRoom must be a key of RoomBank. The door arguments are child object names, so an
	/// unknown name makes transform.Find return null and the next call throws.
	/// </summary>
	public void TransitionRooms(string targetRoom, string exitingDoor, string enteringDoor, float transitionTime, float transitionDelay){		
		if(activeRoom != null){
			prevRoom = activeRoom;
		}
		
		activeRoom = RoomBank[targetRoom];
		activeRoom.gameObject.SetActive(true);
		// The target is active but invisible until SwapRooms turns its renderers on.
		activeRoom.SetRenderersEnabled(false);

		Door enteringDoorObject = activeRoom.transform.Find(enteringDoor).GetComponent<Door>();
		Door exitingDoorObject = prevRoom.transform.Find(exitingDoor).GetComponent<Door>();

		Transform enteringDoorExitPoint = enteringDoorObject.GetExitPoint();
		Transform exitingDoorExitPoint = exitingDoorObject.GetExitPoint();

		Vector3 playerToDoor = exitingDoorExitPoint.position;		
		Vector3 doorToPlayer = enteringDoorExitPoint.position - activeRoom.GetTransform().position;		
		// Starts from the door's centre and moves half its collider height against the door's up
		// axis. It then adds entranceOffset and flattens z to 0.
		Vector3 enteringDoorColliderPosition = enteringDoorObject.GetTransform().position - enteringDoorObject.GetTransform().up * (enteringDoorObject.GetComponent<BoxCollider2D>().size.y / 2f) + enteringDoorObject.entranceOffset;
		enteringDoorColliderPosition.z = 0f;
		// Pushes the point further from the door by the player collider's size, chosen by the
		// door's z rotation. Take rotation 0 with a collider height of 1 and offset y 0.1: the
		// point drops by 1.3. Angles other than 0, 90, 180 and 270 leave it unchanged.
		if(Mathf.Approximately(enteringDoorObject.transform.localEulerAngles.z, 0f)){
			enteringDoorColliderPosition -= new Vector3(0f, Player.instance.GetBoxCollider().size.y * 1.2f + Player.instance.GetBoxCollider().offset.y, 0f);
		} else if(Mathf.Approximately(enteringDoorObject.transform.localEulerAngles.z, 90f)){
			enteringDoorColliderPosition += new Vector3(Player.instance.GetBoxCollider().size.x * 0.75f - Player.instance.GetBoxCollider().offset.x, 0f, 0f);
		} else if(Mathf.Approximately(enteringDoorObject.transform.localEulerAngles.z, 180f)) {
			enteringDoorColliderPosition += new Vector3(0f, Player.instance.GetBoxCollider().size.y * 1.2f - Player.instance.GetBoxCollider().offset.y, 0f);
		} else if(Mathf.Approximately(enteringDoorObject.transform.localEulerAngles.z, 270f)){
			enteringDoorColliderPosition -= new Vector3(Player.instance.GetBoxCollider().size.x * 0.75f + Player.instance.GetBoxCollider().offset.x, 0f, 0f);
		}		

		enteringDoorObject.SetDoorToOpen();
		// The closing animation spans the whole transition, delay included.
		enteringDoorObject.CloseAnimation(transitionTime + transitionDelay);

		Player.instance.MovePlayerToNewRoom(enteringDoorColliderPosition, transitionTime, transitionDelay);
		// The swap and the camera fade get the same midpoint. For example, time 1 and delay 0.2
		// give 0.7 seconds.
		StartCoroutine(SwapRooms(transitionTime * 0.5f + transitionDelay));
		GameCamera.instance.ScreenFadeOutIn(transitionTime * 0.5f + transitionDelay);

		// These branches test the GameObject name, not GetRoomName. A room with no matching branch
		// keeps the current camera settings.
		if(activeRoom.name == "PlayerBedroom"){
			GameCamera.instance.MoveCamera(activeRoom.GetTransform().position, 0f, transitionTime * 0.5f + transitionDelay);
			if(QuestManager.instance.GetQuestByName("Leaving The Nest").CurrState == QuestState.InProgress){
				if(!QuestManager.instance.GetQuestByName("Leaving The Nest").IsObjectiveComplete("FindSavings")){					
					// Invoke calls by method name, so renaming HiddenSavings stops the hint
					// without any error.
					Invoke ("HiddenSavings", 1f);
				}
			}
		} else if(activeRoom.name == "HouseHallway"){
			GameCamera.instance.MoveCamera(activeRoom.GetTransform().position, 0f, transitionTime * 0.5f + transitionDelay);
		} else if(activeRoom.name == "Bathroom"){
			GameCamera.instance.MoveCamera(activeRoom.GetTransform().position, 0f, transitionTime * 0.5f + transitionDelay);
		} else if(activeRoom.name == "ParentsBedroom"){
			GameCamera.instance.MoveCamera(activeRoom.GetTransform().position, 0f, transitionTime * 0.5f + transitionDelay);
		} else if(activeRoom.name == "KitchenLivingRoom"){
			// Keeps the camera's x and snaps only y, and only when arriving from HouseHallway or
			// Garden.
			if(prevRoom.name == "HouseHallway"){
				GameCamera.instance.MoveCamera(new Vector3(GameCamera.instance.transform.position.x, activeRoom.GetTransform().position.y, 0f), 0f, transitionTime * 0.5f + transitionDelay);
				GameCamera.instance.edgePercentageTop = 0.25f;
				GameCamera.instance.edgePercentageBottom = 0.25f;
				GameCamera.instance.edgePercentageLeft = 0.15f;
				GameCamera.instance.edgePercentageRight = 0.15f;
			} else if(prevRoom.name == "Garden"){	
				StartCoroutine(PlayerCastShadowOnOff(true, transitionTime * 0.5f + transitionDelay));
				GameCamera.instance.MoveCamera(new Vector3(GameCamera.instance.transform.position.x, activeRoom.GetTransform().position.y, 0f), 0f, transitionTime * 0.5f + transitionDelay);
				GameCamera.instance.edgePercentageTop = 0.25f;
				GameCamera.instance.edgePercentageBottom = 0.25f;
				GameCamera.instance.edgePercentageLeft = 0.15f;
				GameCamera.instance.edgePercentageRight = 0.15f;
			}
		} else if(activeRoom.name == "Garden"){			
			if(prevRoom.name == "TreeHouse"){
				// Unlike the other branches, this waits the full transition time and ignores the
				// delay.
				StartCoroutine(PlayerCastShadowOnOff(false, transitionTime));
				GameCamera.instance.MoveCamera(new Vector3(Player.instance.transform.position.x, activeRoom.GetTransform().position.y + 1f, 0f), 0f, transitionTime * 0.5f + transitionDelay);
				GameCamera.instance.edgePercentageTop = 0.5f;
				GameCamera.instance.edgePercentageBottom = 0.125f;
				GameCamera.instance.edgePercentageLeft = 0.15f;
				GameCamera.instance.edgePercentageRight = 0.3f;
			} else if(prevRoom.name == "KitchenLivingRoom"){
				StartCoroutine(PlayerCastShadowOnOff(false, transitionTime * 0.5f + transitionDelay));
				GameCamera.instance.MoveCamera(new Vector3(GameCamera.instance.transform.position.x, activeRoom.GetTransform().position.y + 1f, 0f), 0f, transitionTime * 0.5f + transitionDelay);
				GameCamera.instance.edgePercentageTop = 0.75f;
				GameCamera.instance.edgePercentageBottom = 0.125f;
				GameCamera.instance.edgePercentageLeft = 0.15f;
				GameCamera.instance.edgePercentageRight = 0.3f;
				GameObject lightningStrike = GameObject.FindGameObjectWithTag("LightningStrike");
				if(lightningStrike != null){
					LightningStrike theLightningStrike = lightningStrike.GetComponent<LightningStrike>();
					// The warning needs an object tagged LightningStrike whose strikeCounter is
					// zero or more.
					if(theLightningStrike.strikeCounter >= 0){
						Invoke ("LightningWarning", 1f);
					}
				}
			}
		} else if(activeRoom.name == "TreeHouse"){
			StartCoroutine(PlayerCastShadowOnOff(true, transitionTime * 0.5f + transitionDelay));
			GameCamera.instance.MoveCamera(activeRoom.GetTransform().position, 0f, transitionTime * 0.5f + transitionDelay);
			GameCamera.instance.edgePercentageTop = 0.25f;
			GameCamera.instance.edgePercentageBottom = 0.25f;
			GameCamera.instance.edgePercentageLeft = 0.25f;
			GameCamera.instance.edgePercentageRight = 0.25f;
		}
	}
	/// <summary>
	/// Called through Invoke by name from TransitionRooms.
	/// </summary>
	void LightningWarning(){
		DialogManager.instance.DisplayRoamingDialog("lightningWarning", new Actor[]{Player.instance}, true, null);
	}

	void HiddenSavings(){
		DialogManager.instance.DisplayRoamingDialog("hiddenSavings", new Actor[]{Player.instance}, true, null);
	}

	/// <summary>
	/// Nothing cancels this wait, so a later transition can overlap it.
	/// </summary>
	IEnumerator PlayerCastShadowOnOff(bool shadowOn, float delay){
		yield return new WaitForSeconds(delay);
		if(shadowOn){			
			Player.instance.castShadow.enabled = true;			
		} else {
			Player.instance.castShadow.enabled = false;
		}
	}

	IEnumerator SwapRooms(float delay){
		// Any dialog showing is finished at once, before the wait starts.
		if(DialogManager.instance.isDialogBeingShown){
			DialogManager.instance.FinishDialog();
		}
		yield return new WaitForSeconds(delay);
		// Runs at the fade midpoint: the old room is hidden and the new one shown in the same
		// frame.
		prevRoom.SetRenderersEnabled(false);
		activeRoom.SetRenderersEnabled(true);
		activeRoom.RoomAwake();
		Glasses.instance.MoveGlasses(activeRoom.GetTransform().position);
		PathfindingManager.instance.UpdatePathfinding();

		NPC[] npcArray = NPCManager.instance.GetAllNPCsInRoom(activeRoom.GetRoomName());
		for(int i = 0; i < npcArray.Length; ++i){
			// Skips entries that are null or have been destroyed.
			if(npcArray[i] != null && npcArray[i].gameObject != null){
				npcArray[i].RoomActivate();
			}
		}
		yield return null;
	}

	/// <summary>
	/// Finishes a transition. It puts the previous room's NPCs to sleep, deactivates that room,
	/// clears prevRoom and wakes the active room's NPCs.
	/// </summary>
	public void RoomTransitionComplete(){
		if(prevRoom != null){
			NPC[] npcArray = NPCManager.instance.GetAllNPCsInRoom(prevRoom.GetRoomName());
			for(int i = 0; i < npcArray.Length; ++i){
				npcArray[i].RoomSleep();
			}
			prevRoom.gameObject.SetActive(false);		
			prevRoom = null;
		} 

		NPC[] checkNPCArray = NPCManager.instance.GetAllNPCsInRoom(activeRoom.GetRoomName());
		for(int i = 0; i < checkNPCArray.Length; ++i){
			checkNPCArray[i].RoomAwake();
		}
		
	}

	public Room GetActiveRoom(){
		return activeRoom;
	}

	public Room GetRoomByName(string toGet){
		return RoomBank[toGet];
	}

	/// <summary>
	/// Switches room at once, with no fade or player move, and leaves prevRoom as it is. Forcing
	/// the room that is already active keeps it active and wakes it again.
	/// </summary>
	public void ForceActiveRoom(string newRoom){
		if(activeRoom != null){
			if(activeRoom.GetRoomName() != newRoom){
				activeRoom.gameObject.SetActive(false);
			}
		}
		
		activeRoom = RoomBank[newRoom];
		activeRoom.gameObject.SetActive(true);
		activeRoom.SetRenderersEnabled(true);
		activeRoom.RoomAwake();
		PathfindingManager.instance.UpdatePathfinding();
		NPC[] npcArray = NPCManager.instance.GetAllNPCsInRoom(activeRoom.GetRoomName());
		for(int i = 0; i < npcArray.Length; ++i){
			npcArray[i].RoomAwake();
		}
	}

	/// <summary>
	/// Throws if the room is not a key or if no child has that door name.
	/// </summary>
	public Door GetDoorByName(string doorName, string roomName){
		return RoomBank[roomName].transform.Find(doorName).GetComponent<Door>();
	}

	/// <summary>
	/// Reads the AudioMap table with firstRoom as the reached room and secondRoom as the starting
	/// room.
	/// </summary>
	public AudioMap.RoomData GetAudioMapData(string firstRoom, string secondRoom){
		return audioMap.GetRoomData(firstRoom, secondRoom);
	}
}
