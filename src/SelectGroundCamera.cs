/*
 * Runs a damped back-and-forth shake of myTF along one local axis. CameraShake stores the
 * parameters and sets isShake. Update then calls shakeScreen each frame, which tweens myTF toward
 * the current target with DOTween. Once the axis value equals that target, GetShakeStrength picks
 * the next one, cycling through strength, minus strength and zero with a shrinking amplitude.
 */
using UnityEngine;
using DG.Tweening;
public class SelectGroundCamera : MonoBehaviour {
    public Transform myTF;

    /// <summary>
    /// Set in Awake, so the most recently awoken instance is the one reachable statically.
    /// </summary>
    public static SelectGroundCamera Instance;
    private float shakeNowStrength;
    private float nowAttenuation;
    private float nowMinStrehgth;
    private float durtion;
    private float tempDurtion;
    private CameraShakeType nowShakeType;
    private bool isShake;
    /// <summary>
    /// True while a tween is running, so later frames do not start another move toward the same
    /// target.
    /// </summary>
    private bool isDoMove = false;
    /// <summary>
    /// Amplitude of the current cycle, while shakeNowStrength is the signed target actually being
    /// moved to.
    /// </summary>
    private float tempStrength;

    void Awake()
    {
        Instance = this;
    }
	void Update () {
        shakeScreen();
	}
    /// <summary>
    /// 震动屏幕
    /// </summary>
    /// <param name="shakeType"></param>
    /// <param name="shakeStrength"></param>
    /// <param name="Attenuation"></param>
    /// <param name="minStrehgth"></param>
    /// <param name="dur"></param>
    public void CameraShake(CameraShakeType shakeType,float shakeStrength,float Attenuation,float minStrehgth,float dur) {

        // A shake already running ignores new requests and keeps its parameters.
        if (isShake )
        {
            return;
        }
  
        shakeNowStrength = Mathf.Abs(shakeStrength);
        nowAttenuation = Mathf.Abs(Attenuation);
        nowMinStrehgth = Mathf.Abs(minStrehgth);
        nowShakeType = shakeType;
        tempStrength = Mathf.Abs(shakeStrength);
        durtion = dur;
        tempDurtion = dur;
        isShake = true;


    }

    /// <summary>
    /// 震动
    /// </summary>
    private void shakeScreen() {

        if (isShake) {
            switch (nowShakeType) {
                case CameraShakeType.DepthShark:
                    // Equality holds once the DOTween move has finished at its exact end value,
                    // which is when the next target is chosen.
                    if (myTF.localPosition.x == shakeNowStrength)
                    {
                        GetShakeStrength();
                    }
                    else
                    {
                        if (!isDoMove)
                        {
                            isDoMove = true;
                            myTF.DOLocalMoveX(shakeNowStrength, tempDurtion).OnComplete(() =>
                            {
                                isDoMove = false;
                            });
                        }
                    }

                    break;
                case CameraShakeType.HorizontalShark:
                    if (myTF.localPosition.z == shakeNowStrength)
                    {
                        GetShakeStrength();
                    }
                    else
                    {
                        if (!isDoMove)
                        {
                            isDoMove = true;
                            myTF.DOLocalMoveZ(shakeNowStrength, tempDurtion).OnComplete(() =>
                            {
                                isDoMove = false;
                            });
                        }
                    }
                    break;
                case CameraShakeType.VerticalShark:
                    if (myTF.localPosition.y == shakeNowStrength)
                    {
                        GetShakeStrength();
                    }
                    else
                    {
                        if (!isDoMove)
                        {
                            isDoMove = true;
                            myTF.DOLocalMoveY(shakeNowStrength, tempDurtion).OnComplete(() =>
                            {
                                isDoMove = false;
                            });
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// 获得下个震动量
    /// </summary>
    private void GetShakeStrength() {

        // A positive target swings to the negative peak over twice the duration because it crosses
        // the full width. A negative target returns to zero. Zero either ends the shake or starts
        // a smaller cycle.
        if (shakeNowStrength > 0)
        {
            shakeNowStrength = -tempStrength;
            tempDurtion = 2 * durtion;
        }
        else if (shakeNowStrength == 0)
        {
            // Example: strength 1, attenuation 0.5 and minimum 0.1 give cycles of 1, 0.5, 0.25 and
            // 0.125. The next amplitude, 0.0625, is at or below 0.1, so the shake stops and myTF
            // returns to the local origin.
            if (Mathf.Abs(tempStrength - nowAttenuation * tempStrength) <= nowMinStrehgth)
            {
                tempStrength = 0;
                shakeNowStrength = 0;
                myTF.localPosition = Vector3.zero;
                isShake = false;
            }
            else
            {
                tempStrength = tempStrength - nowAttenuation * tempStrength;
                shakeNowStrength = tempStrength;
                tempDurtion = durtion;
            }
        }
        else {
            shakeNowStrength = 0;
            tempDurtion = durtion;
        }
    }

    void OnDisable()
    {
        // Killing the tween skips its OnComplete, so isDoMove is cleared here directly.
        myTF.DOKill();
        isShake = false;
        isDoMove = false;
       
    }
}
