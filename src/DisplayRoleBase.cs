/*
 * Hides the parent role's body while this object is enabled and shows it again on disable.
 */
using UnityEngine;

public class DisplayRoleBase : MonoBehaviour {

    RoleBase role;

    void Awake() {
        role = GetComponentInParent<RoleBase>();
        if (role == null) Debug.Log("role is null");
    }

    void OnEnable() {
        role.SetBody(false);
    }

    void OnDisable() {
        role.SetBody(true);
    }
}
