/*
 * Removes the level's movable tiles through the level, then plays the UI button sound.
 */
using UnityEngine;

public class ClearButton : SimpleButton
{
    public override void Pressed()
    {
        scene.Level.DestroyMovableTiles(true);
        scene.AudioWafer.Play(AudioWafer.SoundType.UIButton);
    }
}
