/*
 * Starts the level's music on Start only when MusicController reports music on. Other scripts
 * reach it through instance to stop, pause or resume the AudioSource found in Awake, which must
 * sit on the same object.
 */
using UnityEngine;

/// <summary>
/// The level's music, played through this object's AudioSource.
/// </summary>
public class MusicLevelManager : MonoBehaviour
{
    public static MusicLevelManager instance;
    AudioSource aus;

    void Awake()
    {
        instance = this;
        aus = GetComponent<AudioSource>();
    }

    void Start()
    {
        if (MusicController.IsMusicOn())
        {
            Play();
        }
    }

    public void Play()
    {
        aus.Play();
    }

    public void Stop()
    {
        aus.Stop();
    }

    public void Pause()
    {
        aus.Pause();
    }

    public void Resume()
    {
        aus.UnPause();
    }
}
