// Stand-in for the Master Audio plug-in (DarkTonic.MasterAudio), written from SoundPlayer's calls alone.
// There is no sound device here: playing a sound logs it and keeps it in MasterAudio.played.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	// A group of sounds, named by its GameObject.
	public class MasterAudioGroup : MonoBehaviour
	{
		public List<SoundGroupVariation> groupVariations = new List<SoundGroupVariation>();
	}

	// One sound of a group, named by its GameObject.
	public class SoundGroupVariation : MonoBehaviour
	{
		public float clipLength = 1;
	}

	public record PlayedSound(string group, string variation, Vector3 position, float volume);

	public class MasterAudio
	{
		public static readonly List<PlayedSound> played = new List<PlayedSound>();

		public static MasterAudioGroup GrabGroup(string groupName, bool logIfMissing = true)
		{
			MasterAudioGroup group = Object.FindObjectsOfType<MasterAudioGroup>().FirstOrDefault(g => g.name == groupName);
			if (group == null && logIfMissing) Debug.Log("No sound group named " + groupName);
			return group;
		}

		public static void PlaySound3DAtTransformAndForget(string groupName, Transform sourceTransform, float volume = 1,
			float? pitch = null, float delay = 0, string variationName = null) => Play(groupName, sourceTransform, volume, variationName);

		// Ends when the played sound has run its length in game time.
		public static IEnumerator PlaySoundAndWaitUntilFinished(string groupName, float volume = 1)
		{
			SoundGroupVariation variation = Play(groupName, null, volume, null);
			if (variation != null) yield return new WaitForSeconds(variation.clipLength);
		}

		// The named variation, or a random one of the group; nothing for an empty or unknown group.
		static SoundGroupVariation Play(string groupName, Transform at, float volume, string variationName)
		{
			MasterAudioGroup group = GrabGroup(groupName, false);
			if (group == null) return null;
			SoundGroupVariation[] variations = group.groupVariations.Where(v => variationName == null || v.name == variationName).ToArray();
			if (variations.Length == 0) return null;
			SoundGroupVariation variation = variations[(int)(Random.value * variations.Length)];
			Vector3 position = (at ?? group.transform).position;
			played.Add(new PlayedSound(groupName, variation.name, position, volume));
			Debug.Log($"Sound {groupName}/{variation.name} at {position}, volume {volume}");
			return variation;
		}
	}
}
