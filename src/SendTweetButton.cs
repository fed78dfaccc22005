/*
 * Starts the scene's tweet process, then plays the UI button sound.
 */
using UnityEngine;

public class SendTweetButton : SimpleButton
{
    public override void Pressed()
    {
        scene.StartTweetProcess();
        scene.AudioWafer.Play(AudioWafer.SoundType.UIButton);
    }
}
