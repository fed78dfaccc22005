/*
 * Toggles the scene's level list view, then plays the UI button sound.
 */
using UnityEngine;

public class LevelsButton : ToggleButton
{
    public override void Pressed(int state)
    {
        scene.ToggleListView();
        scene.AudioWafer.Play(AudioWafer.SoundType.UIButton);
    }
}
