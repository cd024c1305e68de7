/*
 * Places a hurt popup above the player's head in UI-camera space, plays a facing animation, and
 * hides itself after showTime through Tool.SetCoroutine. SetImaNum fills its digit images. Start
 * runs the first setup, and isStarted lets OnEnable repeat it only on later activations, because
 * the first OnEnable runs before Start.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.UI;
using DG.Tweening;

public class GetHurt : MonoBehaviour {

    public float  showTime;
    public Image[] imgNum;
    public Sprite[] spNum;
    public Animator myAnimator;

    bool isStarted = false;
    void Awake()
    {
    }


    void OnEnable()
    {
        if(isStarted)
        {
            SetInit();
        }

    }

    void Start()
    {
        isStarted = true;
        SetInit();
    }

    void SetInit()
    {
        if (myAnimator != null)
        {
            string str = Player.Instance.isLookRight ? "LeftDown" : "RightDown";
            myAnimator.Play(str);
        }

        Transform curCameraTransform = Player.Instance.curTransform;

        if (Camera.main == null)
        {
            Tool.SetCoroutine(this, () =>
            {
                transform.DOKill();
                gameObject.SetActive(false);
            }, showTime, true);
            return;
        }
        // The head point lies above curTransform by the CharacterController height scaled by
        // localScale.x. It goes from world to screen through the main camera, then back to world
        // through the UI camera, with z fixed at 1.
        Vector3 pos = Camera.main.WorldToScreenPoint(curCameraTransform.position + new Vector3(0, Player.Instance.GetComponent<CharacterController>().height * Player.Instance.transform.localScale.x, 0));
        pos = CameraManager.Instance.UICamera.ScreenToWorldPoint(pos);
        pos.z = 1;

        transform.position = pos;

        Tool.SetCoroutine(this, () =>
        {
            transform.DOKill();
            gameObject.SetActive(false);
        }, showTime, true);
    }

    public void SetImaNum(int num)
    {
        if (num > 99999)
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
        // There are floor(log10(num))+1 digits, and digit i from the right goes to
        // imgNum[count-1-i], so imgNum[0] holds the leading digit: 305 sets imgNum[0]=3, [1]=0,
        // [2]=5.
        for (int i = 0; i < (int)Mathf.Log10(num) + 1; i++)
        {

            imgNum[(int)Mathf.Log10(num) - i].gameObject.SetActive(true);
            imgNum[(int)Mathf.Log10(num) - i].overrideSprite = spNum[(num / (int)Mathf.Pow(10, i)) % 10];
        }
    }
}
