/*
 * Plays sound effects by category through a fixed pool of audio sources. Start groups the clips
 * listed in the inspector by category and adds AudioSourcesNumber sources to the container object.
 * PlaySound takes the first idle source, picks a random clip from the category and plays it at the
 * game's volume. PlaySound relies on Start having built the dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public static AudioController obj = null;

    [Header("Available sounds")]
    public Sound[] AvailableSounds;

    [Header("Settings")]
    public int AudioSourcesNumber = 16;
    public Transform AudioSourceContainer;

    public AudioSource[] AudioSources;
    /// <summary>
    /// Keyed only by categories that appear in AvailableSounds; any other category has no key, and
    /// PlaySound ignores it.
    /// </summary>
    public Dictionary<SoundCategory, List<AudioClip>> Sounds;

    [Serializable]
    public struct Sound
    {
        public SoundCategory Category;
        public AudioClip Clip;
    }

    private void Awake()
    {
        obj = this;
    }

    void Start()
    {
        Sounds = new Dictionary<SoundCategory, List<AudioClip>>();
        foreach (Sound sound in AvailableSounds)
        {
            if (Sounds.ContainsKey(sound.Category))
            {
                Sounds[sound.Category].Add(sound.Clip);
            }
            else
            {
                Sounds[sound.Category] = new List<AudioClip>();
                Sounds[sound.Category].Add(sound.Clip);
            }
        }

        AudioSources = new AudioSource[AudioSourcesNumber];
        for (int i = 0; i < AudioSourcesNumber; i++)
        {
            AudioSources[i] = AudioSourceContainer.gameObject.AddComponent<AudioSource>();
        }
    }

    void Update()
    {
        
    }

	public void PlaySound(SoundCategory soundCategory)
	{
        if (!Sounds.ContainsKey(soundCategory)) { return; }
        if (Sounds[soundCategory].Count <= 0) { return; }

        AudioSource source = null;
        for (int i = 0; i < AudioSourcesNumber; i++)
        {
            if (!AudioSources[i].isPlaying)
            {
                source = AudioSources[i];
                break;
            }
        }

        // When every pooled source is busy, the request is dropped instead of cutting off a sound
        // that is playing.
        if (source == null) { return; }

        int index = UnityEngine.Random.Range(0, Sounds[soundCategory].Count);
        source.clip = Sounds[soundCategory][index];
        source.volume = GameController.obj.Volume;
        source.Play();
    }
}
