/*
 * Indexes each child AudioSource by its clip's name in Awake, so sounds can be played by name;
 * unknown names are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class ROTD_SoundFXManager : MonoBehaviour {

    private Dictionary<string, AudioSource> _soundDictionary ;

    private void Awake()
    {
        _soundDictionary = new Dictionary<string, AudioSource>();
        Component[] audioSources = gameObject.GetComponentsInChildren(typeof(AudioSource));
        foreach (AudioSource audioSource in audioSources)
        {
            // Dictionary.Add throws on a repeated key, so no two child clips may share a name.
            _soundDictionary.Add(audioSource.clip.name, audioSource);
        }
    }

    public void Play(string soundName)
    {
        if (_soundDictionary.ContainsKey(soundName))
        {
            _soundDictionary[soundName].Play();
        }
    }

    public void Play(string soundName, float minPitch, float maxPitch)
    {
        if (_soundDictionary.ContainsKey(soundName))
        {
            // The random pitch stays on the source, so later plain Play calls reuse it.
            _soundDictionary[soundName].pitch = Random.Range(minPitch, maxPitch);
            _soundDictionary[soundName].Play();
        }
    }
}
