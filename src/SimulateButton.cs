/*
 * A toggle button that starts the level's simulation when it is idle and stops it when it is
 * running, with a click sound chosen by the resulting state. StopSimulation and StartSimulation do
 * not act on the level themselves: they store options and fire the Animator's "Pressed" trigger,
 * and they do nothing if the simulation is already in the requested state. The next Pressed call
 * uses the stored flags: winAnim goes to the level's stop call, and silenceNextPress mutes that
 * call's sound.
 */
using UnityEngine;

public class SimulateButton : ToggleButton
{
    private bool silenceNextPress;
    private bool winAnim;

    public override void Pressed(int state)
    {
        if (scene.Level.IsSimulating)
        {
            // winAnim is passed, then cleared, so only the stop that asked for it plays the win
            // animation.
            scene.Level.StopSimulation(this.winAnim);
            winAnim = false;
        }
        else
            scene.Level.StartSimulation();

        // Potentially eat the sound.
        if (silenceNextPress)
        {
            silenceNextPress = false;
            // Returning here also skips the tutorial step check below.
            return;
        }
        // IsSimulating is read after the toggle, so starting a run plays UIButtonEnd and stopping
        // one plays UIButton.
        scene.AudioWafer.Play((scene.Level.IsSimulating) ? AudioWafer.SoundType.UIButtonEnd : AudioWafer.SoundType.UIButton);

        // Move past the tutorial step if necessary.
        if (scene.Outline.TutorialMode && scene.Outline.Step == 2)
            scene.Outline.DisableTutorialMode();
    }

    public void StopSimulation()
    {
        // Stops with sound and without the win animation.
        StopSimulation(false, false);
    }

    public void StopSimulation(bool silence, bool winAnim)
    {
        if (!scene.Level.IsSimulating)
            return;

        this.winAnim = winAnim;
        silenceNextPress = silence;

        this.gameObject.GetComponent<Animator>().SetTrigger("Pressed");
    }

    public void StartSimulation()
    {
        if (scene.Level.IsSimulating)
            return;

        this.gameObject.GetComponent<Animator>().SetTrigger("Pressed");
    }

    public void Reset()
    {
        // Jumps the Animator straight to its "Invisible1" state without going through the trigger.
        this.gameObject.GetComponent<Animator>().Play("Invisible1");
    }
}
