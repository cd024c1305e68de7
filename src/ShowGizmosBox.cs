/*
 * Draws a cyan wire box for this object's BoxCollider in the editor, looking up the collider once
 * on first draw.
 */
using UnityEngine;

public class ShowGizmosBox : MonoBehaviour
{
    private BoxCollider boxCollider;
    private void OnDrawGizmos()
    {
        if (boxCollider == null)
        {
            boxCollider = GetComponent<BoxCollider>();
        }
        Gizmos.color = Color.cyan;
        // The box is offset by the collider's local center and drawn with its raw size, aligned to
        // world axes, without the transform's rotation or scale.
        Gizmos.DrawWireCube(boxCollider.transform.position + boxCollider.center, boxCollider.size);
    }
}
