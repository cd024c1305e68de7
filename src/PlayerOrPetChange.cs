/*
 * Component with an empty OnEnable, so enabling it has no effect in this code.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerOrPetChange : MonoBehaviour {
    void OnEnable()
    {
    }
}
