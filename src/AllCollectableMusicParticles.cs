/*
 * Plays sounds for collected items through one AudioSource, reached through the static current
 * instance. Each method plays only when its clip is assigned and MusicController reports sound on.
 * Each Play replaces whatever this source was playing, so two pickups in quick succession cut each
 * other off.
 */
using UnityEngine;

public class AllCollectableMusicParticles : MonoBehaviour
{
    public static AllCollectableMusicParticles current;
    public AudioClip spellSound, goldSound, heartSound, powerSound, chainSound, bombSound;
    AudioSource aus;
    private void Start()
    {
        // Set in Start, so calls made before this object's Start find current null.
        current = this;
        aus = GetComponent<AudioSource>();
    }
    public void PlaySpellParticle()
    {
        if (spellSound && MusicController.IsSoundOn())
        {
            aus.clip = spellSound;
            aus.Play();
        }
    }

    public void PlayGoldParticle()
    {
        if (goldSound && MusicController.IsSoundOn())
        {
            aus.clip = goldSound;
            aus.Play();
        }
    }

    public void PlayPowerParticle()
    {
        if (powerSound && MusicController.IsSoundOn())
        {
            aus.clip = powerSound;
            aus.Play();
        }
    }

    public void PlayHeartParticle()
    {
        if (heartSound && MusicController.IsSoundOn())
        {
            aus.clip = heartSound;
            aus.Play();
        }
    }

    public void PlayChainSound()
    {
        if (chainSound && MusicController.IsSoundOn())
        {
            aus.clip = chainSound;
            aus.Play();
        }
    }

    public void PlayBombSound()
    {
        if (bombSound && MusicController.IsSoundOn())
        {
            aus.clip = bombSound;
            aus.Play();
        }
    }
}
