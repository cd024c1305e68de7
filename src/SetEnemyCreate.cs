/*
 * Runs in edit mode too, but its Awake does nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetEnemyCreate : MonoBehaviour
{
  void Awake()
  {
  }
}
