/*
 * Awake sets the sortingOrder of every Renderer under this object, inactive ones included, to one
 * inspector value.
 */
using UnityEngine;

public class SetSortingOrder : MonoBehaviour
{
    public int sortingOrder;

    void Awake()
    {
        Renderer[] renders = GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].sortingOrder = sortingOrder;
        }
    }
}
