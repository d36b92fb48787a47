/*
 * At startup each listed sound gets its own AudioSource on this object, with the sound's clip and
 * volume, and Play later starts one by name.
 */
using UnityEngine;
using System;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    private void Awake() 
    {
        foreach(Sound soundToAdd in sounds)
        {
            soundToAdd.source = gameObject.AddComponent<AudioSource>();
            soundToAdd.source.clip = soundToAdd.clip;
            soundToAdd.source.volume = soundToAdd.volume;
        }
    }

    public void Play(string name)
    {
        // Linear search by name, so if two sounds share a name, the first one plays.
        Array.Find(sounds, sound => sound.name == name).source.Play();
    }

}
