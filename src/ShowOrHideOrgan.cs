/*
 * On the first trigger entry by any collider, sets every OrganTfs object active or inactive
 * according to isShow; later entries are ignored.
 */
using UnityEngine;

public class ShowOrHideOrgan : MonoBehaviour
{
  public bool isShow;
  public Transform[] OrganTfs;
  bool isTriggle;

  void OnTriggerEnter(Collider other)
  {
    if (!isTriggle)
    {
      for (int i = 0; i < OrganTfs.Length; i++)
      {
        OrganTfs[i].gameObject.SetActive(isShow);
      }

      isTriggle = true;
    }
  }
}
