using UnityEngine;

/// <summary>
/// Batches the children DoRecord groups under it (copies of one prefab) into one draw.
/// </summary>
public class CombineMeshes : MonoBehaviour
{
    /// <summary>
    /// Takes the first child's material and gives it to every child, so they can batch together.
    /// </summary>
    public void GetChildMaterial()
    {
        MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
        if (renderers.Length == 0)
        {
            return;
        }
        Material material = renderers[0].sharedMaterial;
        for (int i = 1; i < renderers.Length; i++)
        {
            renderers[i].sharedMaterial = material;
        }
    }

    public void Combine()
    {
        StaticBatchingUtility.Combine(gameObject);
    }
}
