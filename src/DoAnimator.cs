/*
 * Drives an Animator in one of three modes after an optional start delay. PLAY only enables it.
 * INTERVAL_APPEAR deactivates the Animator's GameObject, and INTERVAL_PLAY disables the Animator,
 * once the layer-0 state has advanced continueTimes loops; after intervalTime it is brought back.
 * OnEnable resets the cycle flags and then calls initTimes at once, or, when startTime is nonzero,
 * starts StartTimesDelay while UpdateAnimator holds everything off. Each cycle alternates a
 * showing phase checked every frame in UpdateAnimator with a waiting phase run by
 * IntervalTimeDelay, and both delays go through GameDelayTime.
 */
using UnityEngine;
using System.Collections;

public class DoAnimator : MonoBehaviour {

	public Animator thisAni;
	public AnimatorShowType aniShowType;
	public float startTime;
	public float continueTimes;
	public float intervalTime;
	public bool beAlwaysShow;


	AnimatorStateInfo curAnimatorStateInfo;

    /// <summary>
    /// bestartani is true for the whole start delay; ani makes UpdateAnimator apply the delay's
    /// visibility and disabled state only on its first frame.
    /// </summary>
    bool bestartani = false;
    bool ani = false;

    /// <summary>
    /// beIntervalTime is true during the showing phase; startintervaltime keeps IntervalTimeDelay
    /// from being started again on every frame of the waiting phase.
    /// </summary>
    bool beIntervalTime = true;
    bool startintervaltime = false;
    /// <summary>
    /// Whole-loop baseline that continueTimes is counted from; it is reset to 0 on enable and
    /// updated only in INTERVAL_PLAY.
    /// </summary>
    int normalizedTime;

    private void OnEnable()
    {
        beIntervalTime = true;
        startintervaltime = false;
        normalizedTime = 0;
        if (startTime == 0)
        {
            bestartani = false;
            initTimes();
        }
        else
        {
            bestartani = true;
            thisAni.gameObject.SetActive(beAlwaysShow);
            thisAni.enabled = true;
            ani = true;
            StartCoroutine(StartTimesDelay());
        }
    }
	void initTimes () {
        
		if(aniShowType == AnimatorShowType.PLAY){
			thisAni.enabled = true;
			thisAni.gameObject.SetActive(true);
		}
		else if(aniShowType == AnimatorShowType.INTERVAL_APPEAR){
			thisAni.enabled = true;
			thisAni.gameObject.SetActive(true);
		}
		else if (aniShowType == AnimatorShowType.INTERVAL_PLAY) {
			thisAni.enabled = true;
			thisAni.gameObject.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update () {
		UpdateAnimator ();
	}

    void UpdateAnimator()
    {
        if (bestartani)
        {
            if (ani)
            {
                ani = false;
                thisAni.gameObject.SetActive(beAlwaysShow);
                thisAni.enabled = false;
            }
            return;
        }

            
		if(aniShowType == AnimatorShowType.INTERVAL_APPEAR){
            if (!beIntervalTime)
            {
                if (!startintervaltime)
                {
                    startintervaltime = true;
                    StartCoroutine(IntervalTimeDelay());
                }
            }
            else
            {
                curAnimatorStateInfo = thisAni.GetCurrentAnimatorStateInfo(0);
                // With baseline 0 and continueTimes 1.5, the object is hidden once the state's
                // normalizedTime reaches 1.5.
                if (curAnimatorStateInfo.normalizedTime >= normalizedTime + continueTimes)
                {
                    beIntervalTime = false;
                    thisAni.gameObject.SetActive(false);
                }
            }
		}
		else if(aniShowType == AnimatorShowType.INTERVAL_PLAY){
            if (!beIntervalTime)
            {
                if (!startintervaltime)
                {
                    startintervaltime = true;
                    StartCoroutine(IntervalTimeDelay());
                }
            }
            else
            {
                
                curAnimatorStateInfo = thisAni.GetCurrentAnimatorStateInfo(0);
                if (curAnimatorStateInfo.normalizedTime >= normalizedTime + continueTimes)
                {
                    beIntervalTime = false;
                    thisAni.enabled = false;
                }
            }
		}
	}

    IEnumerator StartTimesDelay()
    {
        yield return StartCoroutine(GameDelayTime(startTime));
        bestartani = false;

        initTimes();
    }

    IEnumerator IntervalTimeDelay()
    {
        yield return StartCoroutine(GameDelayTime(intervalTime)); 
        
        beIntervalTime = true;
        startintervaltime = false;

        if (aniShowType == AnimatorShowType.INTERVAL_APPEAR)
        {
            thisAni.gameObject.SetActive(true);
        }
        else if (aniShowType == AnimatorShowType.INTERVAL_PLAY)
        {
            thisAni.enabled = true;
            curAnimatorStateInfo = thisAni.GetCurrentAnimatorStateInfo(0);
            // Truncating keeps the baseline on a loop boundary: resuming at normalizedTime 2.4
            // stores 2, so with continueTimes 1.5 the next stop comes at 3.5.
            normalizedTime = (int)curAnimatorStateInfo.normalizedTime;
        }
    }

    public IEnumerator GameDelayTime(float delaytime)
    {
        // timeScale is read once at the start. When it is 0, the wait counts real time frame by
        // frame, because WaitForSeconds uses scaled time and would not finish. A later timeScale
        // change does not switch branches.
        if (Time.timeScale == 0)
        {
            var starttime = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < starttime + delaytime)
            {
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(delaytime);
        }
    }
}
