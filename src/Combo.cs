/*
 * Shows the player's combo count as a row of digit images, fed by calls to SetConboNum. Each call
 * clamps the count between zero and the level's maximum, redraws the digits only when the value
 * changed, and restarts a display timer that Update counts down. Update hides the number when that
 * timer runs out or when LevelManger reports the combo interval has ended. A rising count pops
 * each changed digit to 1.5 scale, and ReturnScale brings it back.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class Combo : MonoBehaviour
{
    /// <summary>
    /// Digit slots, with index 0 as the ones digit, index 1 the tens, and so on.
    /// </summary>
    public Image[] imgNum;
    /// <summary>
    /// Sprite for each digit value, indexed 0 to 9.
    /// </summary>
    public Sprite[] spNum;
    /// <summary>
    /// Last value drawn, used to choose between the rising and falling paths and to find which
    /// digits changed.
    /// </summary>
    int oldNum;
    /// <summary>
    /// Seconds left before Update hides the number; it is reset to continueTime on every call, even
    /// when the value is unchanged.
    /// </summary>
    float leftTime;
    public float continueTime;
    /// <summary>
    /// Static handle set in Awake, so the most recently awakened instance wins.
    /// </summary>
    public static Combo self;

    public GameObject goNum;//数字
    void Awake()
    {
        oldNum = 0;
        self = this;
    }
    void OnEnable()
    {
        goNum.SetActive(false);
    }
    void Update()
    {
        //连击间隔结束后隐藏连击
        if (LevelManger.Instance.curPlayerComoIntervalTm <= 0 && goNum.activeSelf)
        {
            goNum.SetActive(false);
        }
        //连击持续时间结束后隐藏
        if (leftTime <= 0)
        {
            goNum.SetActive(false);
        }
        else
        {
            leftTime -= Time.deltaTime;
        }

    }

    /// <summary>
    /// An equal value only refreshes the timer and keeps the current digits.
    /// </summary>
    public void SetConboNum(int num)
    {
        leftTime = continueTime;
        if (goNum == null)
        {
            print("gonumNULL");
            return;
        }
        goNum.SetActive(true);
        
        if (num > LevelManger.Instance.curPlayerMaxComboNum)
        {
            num = LevelManger.Instance.curPlayerMaxComboNum;
        }
        else if (num < 0)
        {
            num = 0;
        }
        if (num > oldNum)
        {
            goNum.SetActive(false);
            goNum.SetActive(true);
            for (int i = 0; i < imgNum.Length; i++)
            {
                imgNum[i].gameObject.SetActive(false);
            }
            // Digit count is floor(log10) + 1; for 123 that is 3, giving sprites 3, 2 and 1 for
            // the ones, tens and hundreds slots.
            for (int i = 0; i < (int)Mathf.Log10(num) + 1; i++)
            {
                imgNum[i].gameObject.SetActive(true);
                imgNum[i].overrideSprite = spNum[num / (int)Mathf.Pow(10, i) % 10];

                // Compares the leading digits from this place upward, so going from 119 to 123
                // pops the ones and tens slots but not the hundreds.
                if (num / (int)Mathf.Pow(10, i) != oldNum / (int)Mathf.Pow(10, i))
                {
                    imgNum[i].transform.DOScale(1.5f, 0.07f);
                    // Coroutines can't start on an inactive object, so in that case the digit
                    // stays at 1.5 scale.
                    if (gameObject.activeInHierarchy)
                    {
                        StartCoroutine(ReturnScale(imgNum[i].transform));
                    }
                }
            }
            oldNum = num;
        }
        else if (num < oldNum)
        {
            goNum.SetActive(false);
            goNum.SetActive(true);
            for (int i = 0; i < imgNum.Length; i++)
            {
                imgNum[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < (int)Mathf.Log10(num) + 1; i++)
            {
                imgNum[i].gameObject.SetActive(true);
                imgNum[i].overrideSprite = spNum[num / (int)Mathf.Pow(10, i) % 10];
            }
            oldNum = num;
        }
    }
    /// <summary>
    /// Waits out the 0.07 s scale-up tween before shrinking the digit back to 1 over 0.1 s.
    /// </summary>
    IEnumerator ReturnScale(Transform tf)
    {
        yield return new WaitForSeconds(0.07f);
        tf.DOScale(1f, 0.1f);
    }
}
