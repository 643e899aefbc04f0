/*
 * Keeps one persistent sound bank. At Awake each Sound entry gets its own AudioSource on the
 * manager object, and PlayAudio and StopAudio look the entries up by name.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public bool loop;
    [Range(0f, 1f)] public float volume;
    [Range(0f, 1f)] public float pitch;
    [HideInInspector] public AudioSource source;
}

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;
    public static AudioManager current;

    private void Awake()
    {
        // The first instance becomes current and survives scene loads. Any later instance destroys
        // itself before creating sources, so each entry gets only one AudioSource.
        if (current == null)
        {
            current = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    private void Start()
    {
    }

    public void PlayAudio(string name)
    {
        // Array.Find returns the first entry with this name. An unknown name returns null, and the
        // call does nothing.
        Sound s = Array.Find(sounds, sound => sound.name == name);

        if (s == null)
        {
            return;
        }

        s.source.Play();
    }
    
    public void StopAudio(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);

        if (s == null)
        {
            return;
        }

        s.source.Stop();
    }
}
