using UnityEngine;

/// <summary>
/// Ice or laser trap whose damage zone an Organ switch shows and hides.
/// </summary>
public class DamageOrgan : MonoBehaviour
{
    /// <summary>
    /// The zone's starting state is set in the inspector.
    /// </summary>
    public bool isZoneShow = true;
    public GameObject zoneObj;

    void Start()
    {
        SetZoneShow(isZoneShow);
    }

    public void SetZoneShow(bool isShow)
    {
        isZoneShow = isShow;
        zoneObj.SetActive(isShow);
    }
}
