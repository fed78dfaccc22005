/*
 * Switches between the Preview and Simulate views. Entering Preview snapshots the current level
 * into a string and tweens the level to it; leaving tweens back to that same saved string.
 */
using UnityEngine;

public class PreviewButton : ToggleButton
{
    /// <summary>
    /// Set only when entering Preview and reused on the way out.
    /// </summary>
    private string levelString;

    public override void Pressed(int state)
    {
        scene.AudioWafer.Play(AudioWafer.SoundType.UIButton);

        // Go into preview mode.
        scene.SetView((scene.CurrentView == SceneManager.View.Preview) ? SceneManager.View.Simulate : SceneManager.View.Preview);

        // Reset level to normal.
        if (scene.CurrentView == SceneManager.View.Preview)
        {
            levelString = Serializer.GetStringFromLevel(scene.Level.gameObject);
            scene.Level.TweenLevel(levelString, string.Empty, false);
        }
        else
            scene.Level.TweenLevel(levelString, string.Empty, false);
    }
}
