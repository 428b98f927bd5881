using UnityEngine;

public static class FindExtensions
{
    /// <summary>
    /// The descendant of go with that name, at any depth (depth first), or null.
    /// </summary>
    public static GameObject FindChild(this GameObject go, string name)
    {
        foreach (Transform child in go.transform)
        {
            if (child.name == name)
                return child.gameObject;
            GameObject found = FindChild(child.gameObject, name);
            if (found != null)
                return found;
        }
        return null;
    }
}
