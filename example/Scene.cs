using System;
using System.Globalization;
using System.Linq;
using Medvedya.CameraUtilities;
using Medvedya.SpriteDeformerTools;
using UnityEngine;

/// <summary>
/// The host's part: builds in code the objects that the game's scene holds, feeds the typed input
/// and runs the engine's frames, 30 a second.
/// </summary>
public static class Scene {
	public const float FrameTime = 1f / 30f;
	public static PlayerHouse house;
	static SpriteRenderer uiFade, gameFade;
	static UIPanel uiPanel;
	static UILabel dialogLabel;
	static GameObject deformer;
	static Transform dragCamera;

	// Rooms and their positions; each door pair: room, door, local x, y and z rotation, twice.
	static readonly (string name, float x, float y)[] rooms = {
		("PlayerBedroom", 0f, 0f), ("HouseHallway", 20f, 0f), ("Bathroom", 20f, 20f), ("ParentsBedroom", 40f, 0f),
		("KitchenLivingRoom", 20f, -20f), ("Garden", 20f, -40f), ("TreeHouse", 40f, -40f)
	};
	static readonly (string room, string door, float x, float y, float angle)[,] doorPairs = {
		{ ("PlayerBedroom", "ToHallway", 5f, 0f, 270f), ("HouseHallway", "ToBedroom", -5f, 0f, 90f) },
		{ ("HouseHallway", "ToBathroom", 0f, 5f, 0f), ("Bathroom", "ToHallway", 0f, -5f, 180f) },
		{ ("HouseHallway", "ToParents", 5f, 0f, -90f), ("ParentsBedroom", "ToHallway", -5f, 0f, 90f) },
		{ ("HouseHallway", "ToKitchen", 0f, -5f, 180f), ("KitchenLivingRoom", "ToHallway", 0f, 5f, 0f) },
		{ ("KitchenLivingRoom", "ToGarden", 0f, -5f, 180f), ("Garden", "ToKitchen", 0f, 5f, 0f) },
		{ ("Garden", "ToTreeHouse", 5f, 0f, 270f), ("TreeHouse", "ToGarden", -5f, 0f, 90f) }
	};

	static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f){
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static SpriteRenderer Fade(Transform camera){
		SpriteRenderer fade = Make("BlackSprite", camera).AddComponent<SpriteRenderer>();
		fade.color = new Color(0f, 0f, 0f, 0f);
		return fade;
	}

	// The NPC's prefab stays under an inactive holder, out of play, as a prefab asset does.
	static void Spawn(string name, string room, float x, float y, Transform prefabs){
		GameObject npc = Make(name, prefabs);
		npc.AddComponent<SpriteRenderer>();
		Make(name + "Spawn", house.transform.Find(room), x, y).AddComponent<NPCSpawnPoint>().AttatchedNPC = npc.AddComponent<NPC>();
	}

	public static void Build(){
		Engine.Clear();
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

		GameObject uiCamera = Make("MainUiCamera");
		uiCamera.AddComponent<Camera>();
		uiCamera.AddComponent<UICamera>();
		uiCamera.AddComponent<FMODUnity.StudioListener>();
		uiFade = Fade(uiCamera.transform);
		uiCamera.AddComponent<MainUiCamera>();

		GameObject gameCamera = Make("GameCamera", null, 0f, 0f, -10f);
		gameCamera.AddComponent<Camera>();
		gameFade = Fade(gameCamera.transform);
		gameCamera.AddComponent<GameCamera>();

		GameObject player = Make("Player", null, 6f, -1f);
		player.AddComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
		player.AddComponent<Player>().castShadow = Make("Shadow", player.transform).AddComponent<SpriteRenderer>();
		Make("Glasses").AddComponent<Glasses>();
		Make("AstarPath").AddComponent<AstarPath>();
		GameObject managers = Make("Managers");
		managers.AddComponent<QuestManager>();
		managers.AddComponent<PersistantStatsManager>();
		managers.AddComponent<InventoryManager>();
		managers.AddComponent<NPCManager>();
		managers.AddComponent<PathfindingManager>();
		dialogLabel = Make("DialogLabel").AddComponent<UILabel>();
		managers.AddComponent<DialogManager>().label = dialogLabel;

		GameObject prefabs = Make("Prefabs");
		prefabs.SetActive(false);
		house = Make("PlayerHouse").AddComponent<PlayerHouse>();
		house.StartingRoom = "PlayerBedroom";
		foreach(var room in rooms){
			GameObject roomObject = Make(room.name, house.transform, room.x, room.y);
			roomObject.AddComponent<Room>();
			roomObject.AddComponent<CustomLightingManager>().ambientColor = new Color(room.x / 40f, 0.5f, 1f + room.y / 40f);
			Make("Floor", roomObject.transform).AddComponent<SpriteRenderer>();
		}
		house.StartingCustomLightingManager = house.transform.Find("PlayerBedroom").GetComponent<CustomLightingManager>();
		Sprite openSprite = new Sprite{ name = "DoorOpen" }, closedSprite = new Sprite{ name = "DoorClosed" };
		for(int i = 0; i < doorPairs.GetLength(0); ++i){
			for(int end = 0; end < 2; ++end){
				var d = doorPairs[i, end];
				var other = doorPairs[i, 1 - end];
				GameObject doorObject = Make(d.door, house.transform.Find(d.room), d.x, d.y);
				doorObject.transform.localEulerAngles = new Vector3(0f, 0f, d.angle);
				doorObject.AddComponent<BoxCollider2D>().size = new Vector2(2f, 0.5f);
				doorObject.AddComponent<SpriteRenderer>().sprite = closedSprite;
				Make("ExitPoint", doorObject.transform, 0f, -1f);
				Door door = doorObject.AddComponent<Door>();
				door.ConnectingRoom = other.room;
				door.ConnectingDoor = other.door;
				door.openSprite = openSprite;
				door.closedSprite = closedSprite;
			}
		}
		Spawn("Bag", "PlayerBedroom", -2f, 1f, prefabs.transform);
		Spawn("Mum", "KitchenLivingRoom", 3f, 0f, prefabs.transform);
		GameObject lightning = Make("LightningStrike", house.transform.Find("Garden"), 0f, 8f);
		lightning.tag = "LightningStrike";
		lightning.AddComponent<LightningStrike>();

		GameObject uiRoot = Make("UIRoot");
		uiRoot.AddComponent<UIRoot>();
		uiPanel = uiRoot.AddComponent<UIPanel>();
		GameObject inGameUI = Make("InGameUI", uiRoot.transform);
		inGameUI.AddComponent<InGameUI>();
		Make("GamePanel", inGameUI.transform).AddComponent<GamePanel>().zone = house;
		GameObject menu = Make("MainMenu", uiRoot.transform);
		menu.AddComponent<MainMenuManager>().firstScreen = "TitleScreen";
		Transform title = MakeScreen<TitleScreen>("TitleScreen", menu).transform;
		Make("PlayButton", title).AddComponent<PlayButton>();
		Make("LoadButton", title).AddComponent<LoadButton>();
		Make("PrototypeButton", title).AddComponent<PlayPrototype>();
		Make("CreditsButton", title).AddComponent<PlayCredits>();
		MakeScreen<Prototype>("Prototype", menu).gameObject.AddComponent<ReturnToMenu>();
		Credits credits = MakeScreen<Credits>("Credits", menu);
		credits.gameObject.AddComponent<ReturnToMenu>();
		credits.roll = Make("CreditsRoll", credits.transform, 0f, -10f).transform;
		Make("GameOverScreenManager", uiRoot.transform).AddComponent<GameOverScreenManager>();
		uiRoot.AddComponent<MainUiRoot>();

		deformer = Make("SpriteDeformer");
		deformer.AddComponent<EXAMPLE_createSpriteDeformer>().sprite = new Sprite{ name = "Blank" };
		GameObject drag = Make("DragCamera", null, 0f, 0f, -10f);
		drag.AddComponent<Camera>();
		drag.AddComponent<DragCamera2D>();
		dragCamera = drag.transform;
	}

	static T MakeScreen<T>(string name, GameObject menu) where T : MenuScreen, new(){
		GameObject screen = Make(name, menu.transform);
		screen.AddComponent<UIPanel>();
		return screen.AddComponent<T>();
	}

	/// <summary>
	/// Carries out one typed command; returns a line saying why when it is unknown, else null.
	/// </summary>
	public static string Do(string line){
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x = 0f, y = 0f, seconds = 0f;
		bool known = w.Length > 0 && w[0] switch {
			"click" or "door" => w.Length == 2,
			"key" => w.Length == 2 && w[1] is "Return" or "JUMP/ACTION" or "INTERACT",
			"mouse" => w.Length == 4 && w[1] is "down" or "move" or "up" && float.TryParse(w[2], out x) && float.TryParse(w[3], out y),
			"wait" => w.Length == 2 && float.TryParse(w[1], out seconds) && seconds >= 0f,
			_ => false
		};
		if(!known){
			return "unknown command: " + line;
		}
		switch(w[0]){
			case "click":
				GameObject target = GameObject.Find(w[1]);
				if(target == null) return "no active object named " + w[1];
				target.SendMessage("OnClick");
				break;
			case "door":
				Transform door = house.GetActiveRoom()?.GetTransform().Find(w[1]);
				if(door == null) return "no door named " + w[1] + " in the active room";
				door.gameObject.SendMessage("OnTriggerEnter2D", Player.instance.GetBoxCollider());
				break;
			case "key":
				if(w[1] == "Return") Input.keysDown.Add(KeyCode.Return);
				else Input.buttonsDown.Add(w[1]);
				break;
			case "mouse":
				Input.mousePosition = new Vector3(x, y, 0f);
				Input.leftMouseDown = w[1] == "down";
				Input.leftMouseUp = w[1] == "up";
				break;
			case "wait":
				Wait(seconds);
				return null;
		}
		Engine.RunFrame(FrameTime);
		return null;
	}

	public static void Wait(float seconds){
		for(int i = (int)Math.Round(seconds / FrameTime); i > 0; --i){
			Engine.RunFrame(FrameTime);
		}
	}

	public static string Status(){
		GameObject menu = GameObject.Find("MainMenu");
		string screen = menu == null ? "-" : menu.GetComponentsInChildren<MenuScreen>().Select(s => s.name).FirstOrDefault() ?? "-";
		Room room = house.GetActiveRoom();
		SpriteDeformerStatic mesh = deformer.GetComponent<SpriteDeformerStatic>();
		string centre = mesh == null ? "-" : mesh.vertices[4] + " " + mesh.colors[4];
		return $"menu={screen} uiFade={uiFade.color.a:F2} uiAlpha={uiPanel.alpha:F2} room={(room == null ? "-" : room.GetRoomName())} "
			+ $"player={Player.instance.transform.position} camera={GameCamera.instance.transform.position} camFade={gameFade.color.a:F2} "
			+ $"dialog=\"{dialogLabel.text}\" meds={PersistantStatsManager.instance.medication} deformerCentre={centre} drag={dragCamera.position}";
	}
}
