/*
 * Draws a timer whose fill is 1 minus tempTimeNum/baseNum and slides objLight along with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeReduce : MonoBehaviour
{

    public Image TimeIma;
    public Transform objLight;
    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Each activation puts the widget back at (0, 80).
    /// </summary>
    void OnEnable()
    {
        GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 80f, 0f);
    }

    /// <summary>
    /// For r = tempTimeNum / baseNum the light's x runs from 143.7 at r = 0 to -88 at r = 1; e.g. 5
    /// of 10 gives fill 0.5 and x 27.85.
    /// </summary>
    public void showTimeNum(float tempTimeNum, float baseNum)
    {
        TimeIma.fillAmount = 1 - tempTimeNum / baseNum;
        Tool.SetLocalPositionX(objLight, 143.7f - tempTimeNum / baseNum * 231.7f);
    }
}
