/*
 * Builds the scene's parts when it wakes: audio, material storage, outline, settings box, the
 * level with its animator, and one object per listed button type. It then holds the current view
 * and the settings box's visibility, and sends the level string out through a tweet link. Level,
 * buttons and tiles reach these parts through the scene.
 */
using UnityEngine;

/// <summary>
/// The scene: creates and joins its parts, and holds the view the player is in.
/// </summary>
public class SceneManager : MonoBehaviour
{
    public enum View
    {
        Simulate,
        Preview,
        Edit,
        List
    }

    private static readonly System.Type[] ButtonTypes =
    {
        typeof(ClearButton), typeof(ClearEditorButton), typeof(EditButton), typeof(LevelsButton),
        typeof(PreviewButton), typeof(SendTweetButton), typeof(SettingsButton), typeof(SimulateButton)
    };

    public Level Level;
    public AudioWafer AudioWafer;
    public MaterialStorage MaterialStorage;
    public SettingsBox SettingsBox;
    public Outline Outline;
    public SimulateButton SimulateButton;
    public View CurrentView = View.Simulate;

    private void Awake()
    {
        AudioWafer = new GameObject("AudioWafer").AddComponent<AudioWafer>();
        MaterialStorage = new GameObject("MaterialStorage").AddComponent<MaterialStorage>();
        Outline = new GameObject("Outline").AddComponent<Outline>();
        SettingsBox = new GameObject("SettingsBox").AddComponent<SettingsBox>();

        var level = new GameObject("Level");
        level.AddComponent<Animator>();
        Level = level.AddComponent<Level>();

        // One object a button, named after its class; a toggle button plays its press animation.
        foreach (var type in ButtonTypes)
        {
            var button = new GameObject(type.Name);
            // Only toggle buttons get an Animator, because a click on a ToggleButton sets its
            // "Pressed" trigger.
            if (type.IsSubclassOf(typeof(ToggleButton)))
                button.AddComponent<Animator>();
            button.AddComponent(type);
        }
        // Looked up only after the loop, since the simulate button's object is first created
        // there.
        SimulateButton = FindObjectOfType<SimulateButton>();
    }

    public void SetView(View view)
    {
        CurrentView = view;
    }

    public void ToggleEditView()
    {
        // From any other view, Preview and List included, this goes to Edit; from Edit it always
        // returns to Simulate.
        SetView((CurrentView == View.Edit) ? View.Simulate : View.Edit);
    }

    public void ToggleListView()
    {
        SetView((CurrentView == View.List) ? View.Simulate : View.List);
    }

    public void ShowSettingsBox()
    {
        SettingsBox.Visible = true;
    }

    public void HideSettingsBox()
    {
        SettingsBox.Visible = false;
    }

    /// <summary>
    /// Opens the tweet page, its text carrying the level string.
    /// </summary>
    public void StartTweetProcess()
    {
        // Escaping keeps level chars such as '{', '[' or '!' from breaking the query; '{' becomes
        // %7B.
        Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(Level.CurrentLevelString));
    }
}
