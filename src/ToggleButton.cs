using UnityEngine;

/// <summary>
/// A button with two states: a click plays its press animation, whose event flips the state.
/// </summary>
public abstract class ToggleButton : MonoBehaviour
{
    protected SceneManager scene;
    private int state;

    private void Awake()
    {
        scene = FindObjectOfType<SceneManager>();
    }

    private void OnMouseUpAsButton()
    {
        this.gameObject.GetComponent<Animator>().SetTrigger("Pressed");
    }

    /// <summary>
    /// The press animation's event.
    /// </summary>
    private void Pressed()
    {
        state = 1 - state;
        Pressed(state);
    }

    public abstract void Pressed(int state);
}
