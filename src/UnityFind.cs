using UnityEngine;

public static class UnityFind
{
    /// <summary>
    /// Depth-first search of the parent's descendants for a Transform with that name; null if none.
    /// </summary>
    public static Transform FindTheChildNode(GameObject parent, string name)
    {
        foreach (Transform child in parent.transform)
        {
            if (child.name == name)
            {
                return child;
            }
            Transform found = FindTheChildNode(child.gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
