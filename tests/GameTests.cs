/*
 * Drives the game through a scripted scene and checks what it reports, with one behaviour per
 * test. xUnit makes a new instance for each test, and the constructor clears saved preferences,
 * captures console output and rebuilds the scene, so no state carries over between tests. Tests
 * send text commands through Scene.Do and match substrings of Scene.Status(). Sounds are checked
 * in the captured console text. Tests that need gameplay start with StartGame, which waits out the
 * menu fade-in before clicking.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one global world: the tests run one at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// This line is printed to the console each time a menu option is picked, so tests count how
	/// often it appears in the captured output.
	/// </summary>
	const string Selected = "sound: event:/Menus/OptionSelected";
	readonly StringWriter printed = new StringWriter();

	public GameTests(){
		// Removes any progress an earlier test saved through StartGame; File.Delete does nothing
		// if the file is absent.
		File.Delete("playerprefs.txt");
		// Output is redirected before the scene is built, so anything the scene prints while it is
		// built also lands in printed.
		Console.SetOut(printed);
		Scene.Build();
	}

	static void Run(params string[] commands){
		foreach(string command in commands){
			// Scene.Do returns null on success and a message otherwise, as the "unknown command:
			// jump" check shows, so a rejected command fails the test at that command.
			Assert.Null(Scene.Do(command));
		}
	}

	// After the menu's fade-in: a new game, or a loaded one from the saved progress given.
	static void StartGame(string savedProgress = null){
		if(savedProgress != null){
			File.WriteAllText("playerprefs.txt", savedProgress);
		}
		// The first wait lets the one-second menu fade reach zero before the click. Then 1.1 s
		// covers the fade into the room, which PlayStartsANewGame shows is still at 0.50 after
		// 0.47 s and finished by 1.07 s.
		Run("wait 1", savedProgress == null ? "click PlayButton" : "click LoadButton", "wait 1.1");
	}

	static void Shows(string part) => Assert.Contains(part, Scene.Status());
	static GameObject RoomObject(string room) => Scene.house.GetRoomByName(room).gameObject;
	static SpriteRenderer Floor(string room) => RoomObject(room).transform.Find("Floor").GetComponent<SpriteRenderer>();
	/// <summary>
	/// Mum is the first NPC listed in the kitchen room.
	/// </summary>
	static NPC Mum => NPCManager.instance.GetAllNPCsInRoom("KitchenLivingRoom")[0];

	[Fact]
	public void MenuOpensOnTheTitleScreenAndFadesIn(){
		Shows("menu=TitleScreen uiFade=1.00 uiAlpha=1.00 room=-");
		Assert.Null(GameObject.Find("InGameUI"));
		Run("wait 0.5");
		Shows("uiFade=0.50");
		Run("wait 0.5");
		Shows("uiFade=0.00");
	}

	[Theory]
	[InlineData("click Prototype")]
	[InlineData("key Return")]
	[InlineData("key JUMP/ACTION")]
	[InlineData("key INTERACT")]
	public void PrototypeScreenGoesBackToTheTitle(string back){
		Run("click PrototypeButton");
		Shows("menu=Prototype");
		Assert.Contains(Selected, printed.ToString());
		Run(back);
		Shows("menu=TitleScreen");
	}

	[Fact]
	public void CreditsRollMovesUpAndStartsAgainFromItsStart(){
		Transform roll = Credits.instance.roll;
		// The roll goes from -10 to about 0 in 14.9 s, roughly 0.67 units per second. After it is
		// reopened, 30 s more than covers the 20 units, and it ends exactly at 10.
		Run("click CreditsButton", "wait 14.9");
		Shows("menu=Credits");
		Assert.InRange(roll.localPosition.y, -0.1f, 0.1f);
		Run("key Return", "click CreditsButton");
		Assert.InRange(roll.localPosition.y, -10f, -9.9f);
		Run("wait 30");
		Assert.Equal(10f, roll.localPosition.y);
	}

	[Fact]
	public void PlayStartsANewGame(){
		Run("wait 1", "click PlayButton", "wait 0.47");
		Shows("menu=TitleScreen uiFade=0.50");
		Run("wait 0.6");
		Shows("menu=- uiFade=0.00 uiAlpha=1.00 room=PlayerBedroom");
		Assert.NotNull(GameObject.Find("InGameUI"));
		Assert.False(GameObject.Find("MainUiCamera").GetComponent<FMODUnity.StudioListener>().enabled);
		Assert.False(RoomObject("HouseHallway").activeSelf);
		Assert.NotNull(GameObject.Find("Bag"));
		Run("wait 11");
		Shows("camera=(0.00, 0.00, -10.00) camFade=0.00 dialog=\"\" meds=100");
	}

	[Fact]
	public void LoadRestoresTheSavedProgress(){
		// Saved progress is newline-separated key=value pairs. With gotBagOnce set, the bag is not
		// spawned again.
		StartGame("gotBagOnce=1\nWake Up=2\nLeaving The Nest=1\n");
		Assert.Null(GameObject.Find("Bag"));
		Shows("player=(6.00, -1.00, 0.00) camera=(1.56, 0.00, -10.00)");
		Run("wait 10");
		Shows("meds=99");
	}

	[Theory]
	[InlineData("PlayButton")]
	[InlineData("LoadButton")]
	public void MenuButtonStartsOnlyOnceWhileItFades(string button){
		Run("wait 1", "click " + button, "click " + button);
		// A third click goes straight through the button and skips the command parser.
		GameObject.Find(button).GetComponent<Button>().FakeClick();
		Run("wait 1.1");
		Shows("room=PlayerBedroom");
		// Splitting on Selected gives one more piece than there are matches. Dropping the first
		// piece leaves exactly one, so three clicks played the sound once.
		Assert.Single(printed.ToString().Split(Selected)[1..]);
	}

	[Fact]
	public void WalkingThroughADoorSwapsTheRoomsAtTheDarkestPoint(){
		StartGame();
		Run("door ToHallway");
		Door entering = Scene.house.GetDoorByName("ToBedroom", "HouseHallway");
		Assert.Equal("DoorOpen", entering.GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(Floor("HouseHallway").enabled);
		// After 0.4 s the player is still in the bedroom. By 0.5 s the rooms have swapped while
		// the camera is almost fully dark (camFade 0.99).
		Run("wait 0.4");
		Assert.True(Floor("PlayerBedroom").enabled);
		Shows("player=(6.00, -1.00, 0.00) camera=(0.00, 0.00, -10.00)");
		Run("wait 0.1");
		Assert.False(Floor("PlayerBedroom").enabled);
		Assert.True(Floor("HouseHallway").enabled);
		Shows("player=(16.00, 0.00, 0.00) camera=(20.00, 0.00, -10.00) camFade=0.99");
		Run("wait 0.6");
		Assert.False(RoomObject("PlayerBedroom").activeSelf);
		Shows("camFade=0.00");
		Assert.Equal("DoorClosed", entering.GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void PlayerIsPutOutsideTheEnteringDoorByItsRotation(){
		StartGame();
		// Each expected position depends on the rotation of the door the player comes out of. For
		// example, entering the bathroom puts the player at y 17.65, and leaving it puts them at
		// 2.35.
		var route = new (string door, string player)[]{
			("ToHallway", "(16.00, 0.00, 0.00)"),
			("ToBathroom", "(20.00, 17.65, 0.00)"),
			("ToHallway", "(20.00, 2.35, 0.00)"),
			("ToParents", "(36.00, 0.00, 0.00)"),
			("ToHallway", "(24.00, 0.00, 0.00)")
		};
		foreach(var step in route){
			Run("door " + step.door, "wait 1.1");
			Shows("player=" + step.player);
		}
	}

	[Theory]
	[InlineData("", false)]
	[InlineData("Leaving The Nest=1", true)]
	[InlineData("Leaving The Nest=1\nLeaving The Nest/FindSavings=1", false)]
	public void HiddenSavingsAreRecalledInTheBedroomUntilFound(string savedProgress, bool recalled){
		StartGame(savedProgress);
		Run("door ToHallway", "wait 1.1", "door ToBedroom", "wait 1.1");
		Shows(recalled ? "dialog=\"My savings are still hidden somewhere in my room.\"" : "dialog=\"\"");
		Run("wait 3");
		Shows("dialog=\"\"");
	}

	[Fact]
	public void GardenRoutesTurnTheShadowAndWarnOfLightning(){
		StartGame();
		SpriteRenderer shadow = Player.instance.castShadow;
		Run("door ToHallway", "wait 1.1", "door ToKitchen", "wait 1.1", "door ToGarden", "wait 0.4");
		Assert.True(shadow.enabled);
		Run("wait 0.2");
		Assert.False(shadow.enabled);
		Run("wait 0.5");
		Shows("dialog=\"That storm is right overhead.");
		Run("door ToTreeHouse", "wait 0.6");
		Shows("dialog=\"\"");
		Assert.True(shadow.enabled);
		Run("wait 0.5", "door ToGarden", "wait 0.6");
		Assert.True(shadow.enabled);
		Run("wait 0.5");
		Assert.False(shadow.enabled);
		Run("door ToKitchen", "wait 1.1");
		Assert.True(shadow.enabled);
		// With strikeCounter set to -1, entering the garden no longer gives the storm warning.
		RoomObject("Garden").transform.Find("LightningStrike").GetComponent<LightningStrike>().strikeCounter = -1;
		Run("door ToGarden", "wait 1.1");
		Shows("dialog=\"\"");
	}

	[Fact]
	public void NPCsWakeWithTheirRoomAndSleepWhenItIsLeft(){
		StartGame();
		Assert.False(Mum.enabled);
		Run("door ToHallway", "wait 1.1", "door ToKitchen", "wait 1.1");
		Assert.True(Mum.enabled);
		// Moving Mum away and leaving the room checks that her position is reset to (23, -20) when
		// the kitchen becomes active again.
		Mum.transform.position = new Vector3(0f, 0f, 0f);
		Run("door ToHallway", "wait 1.1");
		Assert.False(Mum.enabled);
		Assert.False(RoomObject("KitchenLivingRoom").activeSelf);
		Run("door ToKitchen", "wait 0.6");
		Assert.Equal("(23.00, -20.00, 0.00)", Mum.transform.position.ToString());
	}

	[Fact]
	public void ForceActiveRoomJumpsStraightIntoARoom(){
		StartGame();
		Scene.house.ForceActiveRoom("KitchenLivingRoom");
		Shows("room=KitchenLivingRoom");
		Assert.False(RoomObject("PlayerBedroom").activeSelf);
		Assert.True(Floor("KitchenLivingRoom").enabled);
		Assert.True(Mum.enabled);
		Assert.Equal(RoomObject("KitchenLivingRoom").GetComponent<CustomLightingManager>().ambientColor, RenderSettings.ambientLight);
	}

	[Fact]
	public void AudioMapCountsRoomsAndDoorToDoorDistances(){
		StartGame();
		// Bedroom and hallway share a door, so their distance is 0. Each later hop adds the
		// distance between that room's doors, such as √50 ≈ 7.07, and rooms further along add
		// these up.
		var fromBedroom = new (string room, int roomsAway, double distance)[]{
			("PlayerBedroom", 0, 0), ("HouseHallway", 1, 0), ("Bathroom", 2, Math.Sqrt(50)), ("KitchenLivingRoom", 2, Math.Sqrt(50)),
			("Garden", 3, Math.Sqrt(50) + 10), ("TreeHouse", 4, 2 * Math.Sqrt(50) + 10)
		};
		foreach(var expected in fromBedroom){
			AudioMap.RoomData data = Scene.house.GetAudioMapData(expected.room, "PlayerBedroom");
			Assert.Equal(expected.roomsAway, data.RoomsAway);
			// The last argument compares the values to three decimal places.
			Assert.Equal(expected.distance, data.DoorToDoorDistance, 3);
		}
	}

	[Fact]
	public void DraggingTheMouseDragsTheCamera(){
		// Dragging 90 px right and 36 px down from the screen centre moves the camera by -1.25 and
		// -0.50, which is 72 px per unit and in the opposite direction.
		Run("mouse down 640 360", "mouse move 730 396");
		Shows("drag=(-1.25, -0.50, -10.00)");
		// Once the button is released, moving the mouse no longer changes the drag.
		Run("mouse up 730 396", "mouse move 0 0");
		Shows("drag=(-1.25, -0.50, -10.00)");
	}

	[Fact]
	public void SpriteDeformerCentrePointCirclesAndChangesColour(){
		// Before any time passes, the deformer has no centre to report.
		Shows("deformerCentre=- ");
		Run("wait 0.5");
		Shows("deformerCentre=(0.26, 0.14, 0.00) RGBA(0.500, 0.000, 0.500, 1.000)");
		Run("wait 1");
		Shows("deformerCentre=(0.02, 0.30, 0.00) RGBA(0.500, 0.000, 0.500, 1.000)");
	}

	[Fact]
	public void SwitchToScreenIgnoresTheShownScreenAndUnknownNames(){
		// The half alpha checks that switching to the screen already shown does not fade it again,
		// and that the unknown "Options" name is ignored.
		GameObject.Find("TitleScreen").GetComponent<UIPanel>().alpha = 0.5f;
		MainMenuManager.instance.SwitchToScreen("TitleScreen");
		MainMenuManager.instance.SwitchToScreen("Options");
		Shows("menu=TitleScreen");
		Assert.Equal(0.5f, GameObject.Find("TitleScreen").GetComponent<UIPanel>().alpha);
		Assert.Equal("unknown command: jump", Scene.Do("jump"));
	}

	[Fact]
	public void UnknownNamesThrow(){
		StartGame();
		// These three lookups throw KeyNotFoundException for unknown names, while the audio map
		// lookup fails with an array index error.
		Assert.Throws<KeyNotFoundException>(() => MainMenuManager.instance.ForceScreenInPlace("Options"));
		Assert.Throws<KeyNotFoundException>(() => Scene.house.ForceActiveRoom("Attic"));
		Assert.Throws<KeyNotFoundException>(() => QuestManager.instance.GetQuestByName("Find The Cat"));
		Assert.Throws<IndexOutOfRangeException>(() => Scene.house.GetAudioMapData("Attic", "PlayerBedroom"));
	}
}
