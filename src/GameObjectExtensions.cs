using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// The child object of that name.
    /// </summary>
    public static GameObject ChildAt(this GameObject gameObject, string name)
    {
        return gameObject.transform.FindChild(name).gameObject;
    }
}
