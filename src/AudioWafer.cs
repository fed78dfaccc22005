/*
 * Loads one clip per sound type on Awake, from the resource named after that enum member, and
 * plays it as a one-shot through an AudioSource added to the same object, so Play relies on Awake
 * having run.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sounds, one clip a sound type, loaded by its name.
/// </summary>
public class AudioWafer : MonoBehaviour
{
    public enum SoundType
    {
        UIButton,
        UIButtonEnd,
        StartTile,
        Turn,
        SmallBounce,
        RedButton,
        DynamicBlockUp,
        DynamicBlockDown,
        DynamicReverseBlockDown,
        YellowButton,
        Teleport,
        FinishTile
    }

    private readonly Dictionary<SoundType, AudioClip> clips = new Dictionary<SoundType, AudioClip>();
    private AudioSource source;

    private void Awake()
    {
        source = this.gameObject.AddComponent<AudioSource>();
        // Each member's name is its resource path, so renaming a member changes which clip is
        // loaded.
        foreach (SoundType type in System.Enum.GetValues(typeof(SoundType)))
            clips[type] = Resources.Load<AudioClip>(type.ToString());
    }

    public void Play(SoundType type)
    {
        source.PlayOneShot(clips[type]);
    }
}
