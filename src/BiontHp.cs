using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small HP bar over an enemy's head: it follows the enemy on screen and shows curHp / HP each
/// frame. The enemy hides it after a while (CheckHideHp); it hides itself once the enemy is dead
/// or gone.
/// </summary>
public class BiontHp : MonoBehaviour
{
    public Image imgHp;

    private Enemy father;
    private float distance;
    private float height;

    /// <summary>
    /// distance is the head height above the enemy's feet; height is added above it, as Miss does.
    /// </summary>
    public void setFatherTF(Enemy enemy, float distance, float height)
    {
        father = enemy;
        this.distance = distance;
        this.height = height;
        UpdateShow();
    }

    void LateUpdate()
    {
        UpdateShow();
    }

    void UpdateShow()
    {
        if (father == null || father.isDead || !father.gameObject.activeInHierarchy)
        {
            father = null;
            gameObject.SetActive(false);
            return;
        }
        imgHp.fillAmount = Mathf.Clamp01(father.curHp / father.HP);
        if (Camera.main == null)
        {
            return;
        }
        Vector3 pos = Camera.main.WorldToScreenPoint(father.curTransform.position + Vector3.up * (distance + height));
        pos = CameraManager.Instance.UICamera.ScreenToWorldPoint(pos);
        pos.z = 1;
        transform.position = pos;
    }
}
