using UnityEngine;

/// <summary>
/// Invisible wall registered with the level; LevelManger.SetBlock turns its collider on and off.
/// </summary>
public class BlockCollider : MonoBehaviour
{
    private Collider thisCollider;

    void Awake()
    {
        thisCollider = GetComponent<Collider>();
    }

    void OnEnable()
    {
        if (LevelManger.Instance != null)
            LevelManger.Instance.AddToColliders(this);
    }

    void OnDisable()
    {
        if (LevelManger.Instance != null)
            LevelManger.Instance.RemoveCollider(this);
    }

    public void SetBlock(bool isBlock)
    {
        thisCollider.enabled = isBlock;
    }
}
