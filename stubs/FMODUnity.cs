// Stand-in for FMOD's Unity integration (FMODUnity), an audio device: it plays nothing and prints
// each one-shot sound's event path instead.
using System;
using UnityEngine;

namespace FMODUnity {
	public static class RuntimeManager {
		public static void PlayOneShot(string eventPath, Vector3 position = new Vector3()){
			Console.WriteLine("sound: " + eventPath);
		}
	}

	public class StudioListener : MonoBehaviour {}
}
