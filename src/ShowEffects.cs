/*
 * Activates every object in effects each time this component is enabled.
 */
using UnityEngine;

public class ShowEffects : MonoBehaviour {
    public GameObject[] effects;
    void OnEnable()
    {
        for (int i = 0; i < effects.Length; i++)
        {
            effects[i].gameObject.SetActive(true);
        }      
    }
}
