using UnityEngine;

/// <summary>
/// A button that acts on each click.
/// </summary>
public abstract class SimpleButton : MonoBehaviour
{
    protected SceneManager scene;

    private void Awake()
    {
        scene = FindObjectOfType<SceneManager>();
    }

    private void OnMouseUpAsButton()
    {
        Pressed();
    }

    public abstract void Pressed();
}
