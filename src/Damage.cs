/*
 * Shows a number as digit images for a limited time, either above an enemy or as player health
 * loss. Both entry points clamp the value to 0–99999, hide every slot, and deactivate the object
 * when the value is zero. Otherwise they fill the slots with the most significant digit at index
 * 0. SetEnemyNum then places the number over the enemy in UI space and schedules hiding, while
 * SetNum times itself with unscaled time.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

//伤害脚本
public class Damage : MonoBehaviour
{
    public float showTime;
    public Image[] imgNum;
    public Sprite[] spNum;
    bool isStarted;
    Enemy enemy;
    float endTime1;
    void Awake()
    {
    }
    void OnEnable()
    {
        
    }

    void Start()
    {
        isStarted = true;
    }

    void SetInit()
    {
        // Returns early with the object hidden when the main camera is inactive, because the
        // screen projection below needs it.
        Transform tf = enemy.curTransform;
        if (!CameraManager.Instance.MainCamera.gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            return;
        }
        // Anchor height is the controller height times the x scale, clamped to between 1.2 and 2;
        // a height of 0.8 at scale 1 becomes 1.2.
        float height = (enemy.GetComponent<CharacterController>().height* enemy.transform.localScale.x) > 2f ? 2 : (enemy.GetComponent<CharacterController>().height * enemy.transform.localScale.x);
        height = (height > 1.2f) ? height : 1.2f;
        // Projects the world point to screen space with the game camera, then back into world
        // space through the UI camera so it lines up on the UI.
        Vector3 v = Camera.main.WorldToScreenPoint(tf.position + new Vector3(0, height, 0));
        v = CameraManager.Instance.UICamera.ScreenToWorldPoint(v);
        v.z = 1;
        transform.position = v;
        // After showTime, kills any running tweens on this transform and hides the number.
        Tool.SetCoroutine(this,()=> {
            transform.DOKill();
            gameObject.SetActive(false);
        }, showTime, true);
        
    }

    //显示怪物损失血量
    public void SetEnemyNum(Enemy enemy, int num)
    {
        this.enemy = enemy;
        if (num >= 100000)
        {
            num = 99999;
        }
        else if (num < 0)
        {
            num = 0;
        }
        for (int i = 0; i < imgNum.Length; i++)
        {
            imgNum[i].gameObject.SetActive(false);
        }
        if (num == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        // Slots are filled in reverse; for 345, floor(log10) is 2, so slot 2 gets 5, slot 1 gets 4
        // and slot 0 gets 3.
        for (int i = 0; i < (int)Mathf.Log10(num) + 1; i++)
        {
            imgNum[(int)Mathf.Log10(num) - i].gameObject.SetActive(true);
            imgNum[(int)Mathf.Log10(num) - i].overrideSprite = spNum[num / (int)Mathf.Pow(10, i) % 10];
        }
        SetInit();
    }

    //角色生命值扣除显示
    public void SetNum(int num)
    {
        if (num >= 100000)
        {
            num = 99999;
        }
        else if (num < 0)
        {
            num = 0;
        }
        for (int i = 0; i < imgNum.Length; i++)
        {
            imgNum[i].gameObject.SetActive(false);
        }
        if (num == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        for (int i = 0; i < (int)Mathf.Log10(num) + 1; i++)
        {
            imgNum[(int)Mathf.Log10(num) - i].gameObject.SetActive(true);
            imgNum[(int)Mathf.Log10(num) - i].overrideSprite = spNum[num / (int)Mathf.Pow(10, i) % 10];
        }
        // Uses unscaled time so the number still disappears while Time.timeScale is 0.
        endTime1 = Time.unscaledTime + showTime;
        gameObject.SetActive(true);
        StartCoroutine(End());
    }
    /// <summary>
    /// Polls each frame until endTime1, so a later SetNum call pushes the deadline back for any End
    /// coroutine still waiting.
    /// </summary>
    IEnumerator End()
    {
        while (Time.unscaledTime < endTime1)
        {
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
