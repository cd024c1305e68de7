/*
 * Plays a two-stage full-screen animation while the game is paused: the card and its effect first,
 * then the objXenter animation. Update polls each Animator and moves to the next stage when its
 * first layer's normalizedTime reaches 1. After the second stage it unpauses, restores the
 * background audio and closes this panel.
 */
using System.Collections;
using UnityEngine;

///
///合体
///
public class PanelSuitUp : MonoBehaviour
{
    public GameObject objCard;

    public GameObject objEffect;

    public GameObject objXenter;

    public Animator aniCard;

    public Animator aniXenter;

    public Transform[] tfRender;

    public AudioClip acBackGround;

    public AudioClip acCollide;
    public float collideTime;

    public AudioClip acAtm;
    public float atmTime;

    void OnEnable()
    {

        TimeScale.SetPause(true);

        objCard.gameObject.SetActive(true);
        objEffect.gameObject.SetActive(true);

        // Raises the sorting order of every renderer under the tfRender roots, inactive ones
        // included, by 100 so they draw above other content.
        foreach (var item in tfRender)
        {
            Renderer[] rens = item.GetComponentsInChildren<Renderer>(true);

            foreach (var ren in rens)
            {
                ren.sortingOrder += 100;

            }

        }

        SoundManager.self.TemporaryBgAc();
        StartCoroutine(Sound());
    }

    /// <summary>
    /// Waits on Time.unscaledTime so the wait runs regardless of Time.timeScale.
    /// </summary>
    IEnumerator Sound()
    {
        SoundManager.self.SetEffectAC(acBackGround);
        var endTime1 = Time.unscaledTime + collideTime;
        while (endTime1 > Time.unscaledTime) { yield return null; }
    }

    IEnumerator AtmSound()
    {       
        var endTime1 = Time.unscaledTime + atmTime;
        while (endTime1 > Time.unscaledTime) { yield return null; }
        SoundManager.self.SetPlaySpeakAC(acAtm);
    }



    void OnDisable()
    {


    }

    void Update()
    {

        // The card stage ends when the card Animator's first-layer state reaches normalized time
        // 1; objXenter then takes over.
        if (objCard.gameObject.activeSelf)
        {
            if (aniCard.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                objCard.gameObject.SetActive(false);
                objEffect.gameObject.SetActive(false);

                objXenter.gameObject.SetActive(true);

            }
        }


        if (objXenter.gameObject.activeSelf)
        {
            if (aniXenter.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                TimeScale.SetPause(false);
                SoundManager.self.TemporaryBgAc(false);
                Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSuitUp);
            }
        }

    }
}
