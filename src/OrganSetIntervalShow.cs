using UnityEngine;


/// <summary>
/// 设置物体间隔显示脚本
/// </summary>
public class OrganSetIntervalShow : MonoBehaviour
{
    /// <summary>
    /// 机关
    /// </summary>
    public Transform damageOrgan;

    //开始显示延时
    public float delayShowTm;

    //持续显示时间
    public float continueShowTm;

    //下一次显示间隔时间
    public float nextShowIntervalTm;

    private float tempContinueShowTm;

    private float tempNextShowIntervalTm;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Alternates: shown for continueShowTm, then hidden for nextShowIntervalTm. The activeSelf
        // checks make each deadline act once.
        if (Time.time >= tempContinueShowTm)
        {
            if (damageOrgan.gameObject.activeSelf)
            {
                damageOrgan.gameObject.SetActive(false);

                tempNextShowIntervalTm = Time.time + nextShowIntervalTm;
            }
        }

        if (Time.time >= tempNextShowIntervalTm)
        {
            if (!damageOrgan.gameObject.activeSelf)
            {
                damageOrgan.gameObject.SetActive(true);

                tempContinueShowTm = Time.time + continueShowTm;
            }
        }
    }

    void Awake()
    {
        // Both deadlines wait until the delayed call below starts the cycle, so the start delay
        // holds whether the object is active or inactive at first.
        tempNextShowIntervalTm = float.MaxValue;
        tempContinueShowTm = float.MaxValue;

        Tool.SetCoroutine(this, () =>
        {
            damageOrgan.gameObject.SetActive(true);

            tempContinueShowTm = Time.time + continueShowTm;
        }, delayShowTm);
    }
}
