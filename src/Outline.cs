using UnityEngine;

/// <summary>
/// The outline that leads the player through the tutorial, step by step.
/// </summary>
public class Outline : MonoBehaviour
{
    public bool TutorialMode;
    public int Step;

    public void DisableTutorialMode()
    {
        TutorialMode = false;
    }
}
