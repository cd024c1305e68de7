/*
 * Checks the required ParticleSystem every 0.25 s. Once it and its children have finished, either
 * TargetObj or, if that is null, this object is hidden or destroyed depending on isOnlyHide.
 * Deactivating a GameObject stops its coroutines, so the check starts again on each re-enable.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleAutoDestroy : MonoBehaviour
{
    public GameObject TargetObj;
    public bool isOnlyHide;

    private ParticleSystem ThisParticleSystem;

    /// <summary>
    /// Unity calls OnEnable before Start on first activation. This flag lets Start begin the first
    /// check, so that two checks do not start together.
    /// </summary>
    private bool isStarted;
    /// <summary>
    /// Static, so every instance reuses one wait object instead of allocating a new one on each
    /// loop.
    /// </summary>
    private static WaitForSeconds checkCdWFS = new WaitForSeconds(0.25f);

    private void Awake()
    {
        ThisParticleSystem = GetComponent<ParticleSystem>();
    }
    private void OnEnable()
    {
        if (isStarted == true)
        {
            StartCoroutine(CheckIfAlive());
        }
    }

    private void Start()
    {
        isStarted = true;
        StartCoroutine(CheckIfAlive());
    }

    private IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return checkCdWFS;

            // IsAlive(true) also counts child systems. When isOnlyHide is false, the object is
            // destroyed.
            if (ThisParticleSystem.IsAlive(true) == false)
            {
                if (isOnlyHide)
                {
                    if (TargetObj == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        TargetObj.SetActive(false);
                    }
                }
                else
                {
                    Destroy(TargetObj == null ? gameObject : TargetObj);
                }
                // Ending the loop ends the coroutine. A hidden object gets a new check when it is
                // enabled again.
                break;
            }
        }
    }
}
