/*
 * Holds only whether the settings box is visible, which Host.Show prints.
 */
using UnityEngine;

public class SettingsBox : MonoBehaviour
{
    public bool Visible;
}
