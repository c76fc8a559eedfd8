/*
 * Context-menu action that adds addCount to the sorting order of each SpriteRenderer on this
 * object and its children; every run adds again.
 */
using UnityEngine;

public class SpriteRendererSortingOrderSet : MonoBehaviour
{
    [SerializeField] SpriteRenderer[] srs;
    [SerializeField] int addCount = 10;
    [ContextMenu("Set")]
    public void Set()
    {
        srs = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer sr in srs)
        {
            sr.sortingOrder += addCount;
        }
    }
}
