/*
 * Shows the settings box when it is hidden and hides it when it is visible, then plays the UI
 * button sound.
 */
using UnityEngine;

public class SettingsButton : ToggleButton
{
    public override void Pressed(int state)
    {
        if (scene.SettingsBox.Visible)
            scene.HideSettingsBox();
        else
            scene.ShowSettingsBox();

        scene.AudioWafer.Play(AudioWafer.SoundType.UIButton);
    }
}
