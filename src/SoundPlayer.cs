/*
 * Wraps MasterAudio playback for one named sound group on this object's transform. PlaySound is
 * fire-and-forget and may overlap, while PlaySoundAlone runs a coroutine that holds a flag until
 * MasterAudio reports the sound finished, dropping calls made meanwhile. Group variation data is
 * looked up lazily and cached once found, for index-based playback.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using System.Collections;

public class SoundPlayer : MonoBehaviour 
{
    public string soundGroup;

    MasterAudioGroup maSoundGroup;
    List<SoundGroupVariation> sounds;
    int maxSoundIndex;
    bool soundGroupInitted = false;

    // State
    bool trackedSoundPlaying = false;

    protected virtual void Awake()
    {
        trackedSoundPlaying = false;
        FindSoundGroupInfo();  
    }

    protected void FindSoundGroupInfo()
    {
        // Once a lookup succeeds it is not repeated; failed lookups leave the flag false, so later
        // calls retry.
        if (soundGroupInitted )
        {
            return;
        }
        if (soundGroup == null || soundGroup == string.Empty)
        {
            return;
        }
        maSoundGroup = MasterAudio.GrabGroup(soundGroup, true);
        if (maSoundGroup == null)
        {
            return;
        }
        sounds = maSoundGroup.groupVariations;
        // With three variations maxSoundIndex is 2, and PlaySoundForIndex clamps index 5 to 2 and
        // -1 to 0.
        maxSoundIndex = sounds.Count - 1;
        soundGroupInitted = true;
    }

    public void PlaySoundForIndex(int index, float soundVolume = 1)
    {
        FindSoundGroupInfo();
        int clampedIndex = Mathf.Clamp(index, 0, maxSoundIndex);
        string variationName = sounds[clampedIndex].name;
        MasterAudio.PlaySound3DAtTransformAndForget(soundGroup, transform, soundVolume, null, 0, variationName);
    }
	
	public void PlaySound(float soundVolume = 1)
    {
        PlaySoundGroupSound(soundGroup, soundVolume);
    }

    public void PlaySoundGroupSound(string soundGroupToPlay, float soundVolume = 1)
    {
        MasterAudio.PlaySound3DAtTransformAndForget(soundGroupToPlay, transform, soundVolume);
    }

    public void PlaySoundAlone(float soundVolume = 1)
    {
        PlaySoundGroupSoundAlone(soundGroup, soundVolume);
    }

    /// <summary>
    /// Use this when you don't want the sounds playing on top of each other.
    /// </summary>
    public void PlaySoundGroupSoundAlone(string soundGroupToPlay, float soundVolume = 1)
    {
        if (trackedSoundPlaying)
        {
            Debug.Log("Sound still playing from " + soundGroupToPlay + ". Ignoring call to play.");
            return;
        }
        StartCoroutine(PlaySoundGroupSoundAndWaitUntilFinished(soundGroupToPlay, soundVolume));
    }

    protected IEnumerator PlaySoundGroupSoundAndWaitUntilFinished(string soundGroupToPlay, float soundVolume)
    {
        // Set before yielding and cleared only after the wait, so PlaySoundGroupSoundAlone ignores
        // calls in between; the one flag covers every group name passed in.
        trackedSoundPlaying = true;
        yield return StartCoroutine(MasterAudio.PlaySoundAndWaitUntilFinished(soundGroupToPlay, soundVolume));
        trackedSoundPlaying = false;
    }
}
