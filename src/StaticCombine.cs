using UnityEngine;

/// <summary>
/// Merges the static meshes under this object once at load; the children should not be moved
/// afterwards.
/// </summary>
public class StaticCombine : MonoBehaviour
{
  void Awake()
  {
    StaticBatchingUtility.Combine(gameObject);
  }

  // Update is called once per frame
  void Update()
  {

  }
}
