/*
 * Each time this object is enabled, it passes addHp to the parent RoleBase's AddHp.
 */
using UnityEngine;

public class AddHp : MonoBehaviour
{
  RoleBase parent;
  [Range(0, 1)]
  public float addHp;

  void Awake()
  {
    parent = GetComponentInParent<RoleBase>();
  }

  void OnEnable()
  {
    parent.AddHp(addHp);
  }
}
