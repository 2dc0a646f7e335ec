/*
 * Builds a room-to-room lookup of how many doors apart two rooms are and how far the path walks
 * inside rooms between doors. The constructor fixes one index per room and then runs a depth-first
 * walk through the doors from every room in turn. SeekRooms marks each room it reaches as visited,
 * so every room is recorded once per starting room, at the depth where the walk first gets to it.
 * GetRoomData reads the finished table.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioMap {
	public struct RoomData {
		/// <summary>
		/// Number of doors passed to get here, counting from the starting room; 0 for the room
		/// itself and for any room the walk never reaches.
		/// </summary>
		public int RoomsAway;
		/// <summary>
		/// Sum of straight-line distances between the door used to enter each room on the path and
		/// the door used to leave it. The first hop adds nothing because the walk starts without an
		/// entering door.
		/// </summary>
		public float DoorToDoorDistance;
		public RoomData(int _roomsAway, float _doorToDoorDistance){
			RoomsAway = _roomsAway;
			DoorToDoorDistance = _doorToDoorDistance;
		}
	}
	Room[] roomArray;
	List<string> roomNames;
	/// <summary>
	/// Indexed [reached room, starting room], using the positions in roomNames.
	/// </summary>
	RoomData[,] mapData;

	public AudioMap(ref Dictionary<string, Room> RoomBank){
		roomArray = new Room[RoomBank.Count];
		roomNames = new List<string>(RoomBank.Count);
		mapData = new RoomData[RoomBank.Count, RoomBank.Count];
		int j = 0;
		// roomArray and roomNames are filled from one enumeration, so the same index names and
		// holds the same room.
		foreach(KeyValuePair<string, Room> entry in RoomBank){
			roomArray[j] = entry.Value;
			roomNames.Add(entry.Key);
			j++;
		}
		for(int k = 0; k < mapData.GetLength(0); ++k){
			for(int l = 0; l < mapData.GetLength(1); ++l){
				mapData[k,l] = new RoomData(0, 0f);
			}
		}

		for(int i = 0; i < roomArray.Length; ++i){
			List<string> unvisitedRooms = new List<string>(roomNames);
			// The starting room is taken out first, so the walk never writes its own diagonal
			// entry, which keeps 0 and 0.
			unvisitedRooms.Remove(roomNames[i]);
			SeekRooms(roomNames[i], roomNames[i], 0, 0f, null, ref unvisitedRooms);
			
		}

	}

	void SeekRooms(string startingRoom, string currRoom, int currDoorCount, float currDist, Door enteringDoor, ref List<string> roomsToVisit){
		
		// Any name not in roomNames gives IndexOf -1, and the array access then throws
		// IndexOutOfRangeException.
		int startIndex = roomNames.IndexOf(startingRoom);
		int currIndex = roomNames.IndexOf(currRoom);

		Door[] doors = roomArray[currIndex].GetDoors();
		for(int j = 0; j < doors.Length; ++j){
			// Removing the room from roomsToVisit before recursing is what ends the walk and keeps
			// the first depth found. For example, if A reaches B directly and C through B, then C
			// gets RoomsAway 2. Its distance is the gap between B's door from A and B's door to C.
			if(doors[j].ConnectingRoom != string.Empty && roomsToVisit.Contains(doors[j].ConnectingRoom)){
				roomsToVisit.Remove(doors[j].ConnectingRoom);
				int connectingIndex = roomNames.IndexOf(doors[j].ConnectingRoom);
				mapData[connectingIndex, startIndex].RoomsAway = currDoorCount + 1;
				float hopDistance = 0f;
				if(enteringDoor != null){
					hopDistance = Vector2.Distance(doors[j].GetColliderCenterWorldPosition(), enteringDoor.GetColliderCenterWorldPosition());
				}
				mapData[connectingIndex, startIndex].DoorToDoorDistance = currDist + hopDistance;
				// The next hop measures from the door in the connecting room named by
				// ConnectingDoor.
				SeekRooms(startingRoom, doors[j].ConnectingRoom, currDoorCount + 1, currDist + hopDistance, roomArray[connectingIndex].GetDoorByName(doors[j].ConnectingDoor), ref roomsToVisit);
			}
		}
	}

	void LogAudioMap(){
		string top = string.Empty;
		for(int i = 0; i < roomNames.Count; ++i){
			top = top + roomNames[i] + " | ";
		}
		for(int i = 0; i < mapData.GetLength(1); ++i){
			string row = roomNames[i] + " | ";
			for(int j = 0; j < mapData.GetLength(0); ++j){
				row = row + mapData[j, i].RoomsAway + ", " + mapData[j, i].DoorToDoorDistance + " | ";
			}
		}
		
	}

	/// <summary>
	/// The first argument is the reached room and the second is the start of the walk. Swapping
	/// them reads the other walk, which can hold a different path.
	/// </summary>
	public RoomData GetRoomData(string firstRoom, string secondRoom){
		int firstIndex = roomNames.IndexOf(firstRoom);
		int secondIndex = roomNames.IndexOf(secondRoom);
		return mapData[firstIndex, secondIndex];
	}
}
