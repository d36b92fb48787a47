using UnityEngine.Audio;
using UnityEngine;


[System.Serializable]
public class Sound
{
    public string name; //name of audio clip in string so its easier to call for sfx scripts

    public AudioClip clip;

    /// <summary>
    /// Range only limits the inspector sliders. Values set from code are not clamped.
    /// </summary>
    [Range(0f, 1f)]
    public float volume = 1f;
    /// <summary>
    /// Also limited only in the inspector.
    /// </summary>
    [Range(0, 200)]
    public float priority = 200;
  
    //no editing these tho
    [HideInInspector] //dont wanna set this manually, it will be generated instead
    public AudioSource source;

}
