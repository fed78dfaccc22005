/*
 * Tweens the level to a string of 100 'a' characters (SimpleTile's char), then plays the UI button
 * sound.
 */
using UnityEngine;

public class ClearEditorButton : SimpleButton
{
    public override void Pressed()
    {
        scene.Level.TweenLevel(new string('a', 100), string.Empty, false);
        scene.AudioWafer.Play(AudioWafer.SoundType.UIButton);
    }
}
