/*
 * When this object is disabled it also deactivates each listed object, so they start hidden the
 * next time it is enabled.
 */
using UnityEngine;

public class UiPetSkillHideSon : MonoBehaviour
{
    public Transform[] sonTfs;
    void OnDisable()
    {
        for (int i = 0; i < sonTfs.Length; i++)
        {
            sonTfs[i].gameObject.SetActive(false);
        }
    }
}
