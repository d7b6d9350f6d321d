using UnityEngine;

/// <summary>
/// A named clip that AudioManager plays through the AudioSource it hands over in SetSource.
/// </summary>
[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;

    AudioSource source;

    public void SetSource(AudioSource _source)
    {
        source = _source;
        source.clip = clip;
    }

    public void Play()
    {
        source.Play();
    }

    public void Stop()
    {
        source.Stop();
    }
}
