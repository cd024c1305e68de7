/*
 * Shows a miss or defense marker 0.3 units above a character's CharacterController height in
 * UI-camera space and hides it after showTime. The parameterless SetInit marks the player. The
 * Enemy overload marks that enemy, showing imgEnemyMiss when kind is 0 and imgDefense for any
 * other kind. Whenever a main camera exists, exactly one of the three images is active after
 * either call.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Miss : MonoBehaviour {

    public float showTime;
    public Image imgPlayerMiss;
    public Image imgEnemyMiss;
    public Image imgDefense;

    public void SetInit()
    {
        // Without a main camera nothing is positioned or switched; the object is only scheduled to
        // hide.
        if (Camera.main == null)
        {
            Tool.SetCoroutine(this, () =>
            {
                transform.DOKill();
                gameObject.SetActive(false);
            }, showTime, true);
            return;
        }
        // The point goes to screen space through the main camera and back to world space through
        // the UI camera, with z pinned to 1.
        Vector3 pos = Camera.main.WorldToScreenPoint(Player.Instance.curTransform.position + new Vector3(0, Player.Instance.GetComponent<CharacterController>().height * Player.Instance.transform.localScale.x + 0.3f, 0));
        pos = CameraManager.Instance.UICamera.ScreenToWorldPoint(pos);
        pos.z = 1;

        transform.position = pos;
        imgPlayerMiss.gameObject.SetActive(true);
        imgEnemyMiss.gameObject.SetActive(false);
        imgDefense.gameObject.SetActive(false);

        Tool.SetCoroutine(this, () =>
        {
            transform.DOKill();
            gameObject.SetActive(false);
        }, showTime,false);
    }

    public void SetInit(Enemy enemy,int kind)
    {
        Transform curCameraTransform = enemy.curTransform;

        if(Camera.main == null)
        {
            Tool.SetCoroutine(this, ()=>
            {
                transform.DOKill();
                gameObject.SetActive(false);
            },showTime, true);
            return;
        }
        Vector3 pos = Camera.main.WorldToScreenPoint(curCameraTransform.position + new Vector3(0, enemy.GetComponent<CharacterController>().height * enemy.transform.localScale.x+0.3f, 0));
        pos = CameraManager.Instance.UICamera.ScreenToWorldPoint(pos);
        pos.z = 1;

        transform.position = pos;

        imgPlayerMiss.gameObject.SetActive(false);
        if(kind == 0)
        {
            imgEnemyMiss.gameObject.SetActive(true);
            imgDefense.gameObject.SetActive(false);
        }
        else
        {
            imgEnemyMiss.gameObject.SetActive(false);
            imgDefense.gameObject.SetActive(true);
        }

        Tool.SetCoroutine(this, () =>
        {
            transform.DOKill();
            gameObject.SetActive(false);
        }, showTime,false);
    }
}
