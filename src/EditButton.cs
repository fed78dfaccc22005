/*
 * Plays the UI button sound, then toggles the scene's edit view.
 */
using UnityEngine;

public class EditButton : ToggleButton
{
    public override void Pressed(int state)
    {
        scene.AudioWafer.Play(AudioWafer.SoundType.UIButton);
        scene.ToggleEditView();
    }
}
