/*
 * Gives each named sound its own AudioSource when the object wakes, then plays, stops or re-levels
 * sounds by name. Play and Stop only log a warning when no sound matches. Each frame, when the "8D
 * Effect" preference is 1, the three game songs are panned back and forth between the speakers;
 * otherwise they are held centred.
 */
using System;
using UnityEngine;

[Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;

    [Range(0f, 1f)] public float volume;
    [Range(.1f, 3f)] public float pitch;

    public bool loop;

    /// <summary>
    /// Filled in by AudioManager.Awake and null until then, so every other AudioManager method
    /// needs Awake to have run first.
    /// </summary>
    [HideInInspector]
    public AudioSource source;
}

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Sign of the pan step: +1 moves toward the right speaker and -1 toward the left. One value is
    /// used for all three songs.
    /// </summary>
    private int direction = 1;
    public Sound[] sounds;
    private void Awake()
    {
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }
    public void Play(string name)
    {
        // Array.Find returns the first sound with this name, or null when none has it, so with
        // duplicate names only the first one plays.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("El mp3 llamado \"" + name + "\" no existe en el contexto actual.");
            return;
        }
        s.source.Play();
    }
    public void Stop(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("El mp3 llamado \"" + name + "\" no existe en el contexto actual.");
            return;
        }
        s.source.Stop();
    }
    
    public void ChangeVolume(float volume)
    {        
        // Only the five music tracks named below change, in both the stored value and the live
        // source, so every other sound keeps its own volume.
        foreach(Sound s in sounds)
        {
            switch(s.name)
            {
                case "Theme Song": case "Normal Game Song": case "Sudden Death Song": case "Mini Starter": case "Winner Song":
                    s.volume = volume;
                    s.source.volume = volume; break;
            }
        }
    }

    private void Update()
    {
        Sound themeSong = Array.Find(sounds, sound => sound.name == "Theme Song");
        Sound normalGameSong = Array.Find(sounds, sound => sound.name == "Normal Game Song");
        Sound suddenDeathSong = Array.Find(sounds, sound => sound.name == "Sudden Death Song");

        if (themeSong != null)
        {
            // GetInt yields 0 for a missing key, so the effect stays off until the preference is
            // stored as 1.
            if (PlayerPrefs.GetInt("8D Effect") == 1)
            {
                if (themeSong.source.panStereo <= -1)
                {
                    direction = 1;
                }
                else if (themeSong.source.panStereo >= 1)
                {
                    direction = -1;
                }
                // The pan moves a third of a unit per second, so a sweep from -1 to 1 takes about
                // six seconds before the direction flips.
                themeSong.source.panStereo += Time.deltaTime * direction / 3;
            }
            else
            {
                themeSong.source.panStereo = 0f;
            }
        }
        if (normalGameSong != null)
        {
            if (PlayerPrefs.GetInt("8D Effect") == 1)
            {
                if (normalGameSong.source.panStereo <= -1)
                {
                    direction = 1;
                }
                else if (normalGameSong.source.panStereo >= 1)
                {
                    direction = -1;
                }
                normalGameSong.source.panStereo += Time.deltaTime * direction / 3;
            }
            else
            {
                normalGameSong.source.panStereo = 0f;
            }
        }
        if (suddenDeathSong != null)
        {
            if (PlayerPrefs.GetInt("8D Effect") == 1)
            {
                if (suddenDeathSong.source.panStereo <= -1)
                {
                    direction = 1;
                }
                else if (suddenDeathSong.source.panStereo >= 1)
                {
                    direction = -1;
                }
                suddenDeathSong.source.panStereo += Time.deltaTime * direction / 3;
            }
            else
            {
                suddenDeathSong.source.panStereo = 0f;
            }
        }
    }
}
