/*
 * Runs a five-card carousel. firstIndex is a rotation offset from 0 to 4, and card i sits in slot
 * (i + firstIndex) % 5, whose x position and scale come from cardX and cardScale; slot 2 is the
 * centre. Before and Next shift the offset by one and tween every card to its new slot in 0.5
 * seconds, and UpdateDisplay restacks the cards and sets each overlay's alpha by slot. changeTime,
 * counted down in Update, blocks input while a move plays, and the goSelect highlight is hidden
 * during a move and shown again on the new centre card.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class PanelParadiseLost : MonoBehaviour {

    public Transform[] tfPetCard;
    public GameObject[] goUnSelect, goSelect;
    public Image[] imgBg;
    int firstIndex;
    /// <summary>
    /// Indexed by slot from left to right; slot 2 is the centre at full scale.
    /// </summary>
    float[] cardX = { -12.2f, -6.4f, 0.1f, 6.8f, 12.4f };
    float[] cardScale = { 0.8f, 0.9f, 1, 0.9f, 0.8f };
    float changeTime;

    void Awake()
    {
        firstIndex = 0;
    }
    void Start () {

	}
	
	void Update () {
		if(changeTime > 0)
        {
            changeTime -= Time.deltaTime;
        }
	}

    public void OnClickBefore()
    {
        if (changeTime > 0)
        {
            return;
        }
        changeTime = 0.5f;
        // (7 - firstIndex) % 5 is the card in the centre slot: firstIndex 0 gives card 2, and
        // firstIndex 1 gives card 1. The value stays positive because firstIndex is at most 4.
        goSelect[(6 - firstIndex + 1) % 5].SetActive(false);
        Before();
        // The delayed lambda reads firstIndex when it runs, so it lights the new centre card; 0.45
        // s ends inside the 0.5 s lock.
        StartCoroutine(WaitAWhile(() => { goSelect[(6 - firstIndex + 1) % 5].SetActive(true); }, 0.45f));
    }

    public void OnClickNext()
    {
        if (changeTime > 0)
        {
            return;
        }
        changeTime = 0.5f;
        goSelect[(6 - firstIndex + 1) % 5].SetActive(false);
        Next();
        StartCoroutine(WaitAWhile(() => { goSelect[(6 - firstIndex + 1) % 5].SetActive(true); }, 0.45f));
    }

    public void OnClickCard(int index)
    {
        // Maps the clicked card to its slot. Outer slots take two steps toward the centre, inner
        // slots take one, and the centre card calls OnClickStart.
        switch ((index + firstIndex) % 5)
        {
            case 0:
                if (changeTime > 0)
                {
                    return;
                }
                // Two steps need a one-second lock, which covers MoveTwice's 0.5 s gap and its
                // 0.45 s highlight delay.
                changeTime = 1f;
                goSelect[(6 - firstIndex + 1) % 5].SetActive(false);
                StartCoroutine(MoveTwice(() => Before()));
                break;
            case 1:
                OnClickBefore();
                break;
            case 2:
                OnClickStart();
                break;
            case 3:
                OnClickNext();
                break;
            case 4:
                if (changeTime > 0)
                {
                    return;
                }
                changeTime = 1;
                goSelect[(6 - firstIndex + 1) % 5].SetActive(false);
                StartCoroutine(MoveTwice(() => Next()));
                break;
        }
    }

    public void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectChapter);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelParadiseLost);
    }

    public void OnClickStart()
    {

    }

    void Before()
    {
        // Adding one moves each card one slot to the right; the card in slot 4 wraps to slot 0 and
        // tweens across the row.
        firstIndex = (firstIndex + 1) % 5;
        UpdateDisplay();
        for (int i = 0; i < tfPetCard.Length; i++)
        {
            tfPetCard[i].DOMoveX(cardX[(i + firstIndex)% 5], 0.5f, false).SetEase(Ease.Linear);
            tfPetCard[i].DOScaleX(cardScale[(i + firstIndex) % 5], 0.5f).SetEase(Ease.Linear);
            tfPetCard[i].DOScaleY(cardScale[(i + firstIndex) % 5], 0.5f).SetEase(Ease.Linear);
        }
    }

    void Next()
    {
        // Adding 4 modulo 5 is the same as subtracting one, so each card moves one slot to the
        // left.
        firstIndex = (firstIndex + 4) % 5;
        UpdateDisplay();
        for (int i = 0; i < tfPetCard.Length; i++)
        {
            tfPetCard[i].DOMoveX(cardX[(i+ firstIndex) % 5], 0.5f, false).SetEase(Ease.Linear);
            tfPetCard[i].DOScaleX(cardScale[(i + firstIndex) % 5], 0.5f).SetEase(Ease.Linear);
            tfPetCard[i].DOScaleY(cardScale[(i + firstIndex) % 5], 0.5f).SetEase(Ease.Linear);
        }
    }

    IEnumerator WaitAWhile(Action function, float t)
    {
        yield return new WaitForSeconds(t);
        function();
    }

    IEnumerator MoveTwice(Action function)
    {
        function();
        yield return new WaitForSeconds(0.5f);
        function();
        yield return new WaitForSeconds(0.45f);
        goSelect[(6 - firstIndex + 1) % 5].SetActive(true);
    }

    void UpdateDisplay()
    {
        // Restacking starts from the lowest sibling index the cards hold, so the cards stay in the
        // same sibling range.
        int baseIndex = tfPetCard[0].GetSiblingIndex();
        for (int i = 1; i < tfPetCard.Length; i++)
        {
            baseIndex = Mathf.Min(baseIndex, tfPetCard[i].GetSiblingIndex());
        }
        // Draw order: outer slots 0 and 4 first, then 1 and 3, and the centre last so it renders
        // on top.
        tfPetCard[(4 - firstIndex + 1)% 5].SetSiblingIndex(baseIndex);
        tfPetCard[(8 - firstIndex + 1)% 5].SetSiblingIndex(baseIndex + 1);
        tfPetCard[(5 - firstIndex + 1)% 5].SetSiblingIndex(baseIndex + 2);
        tfPetCard[(7 - firstIndex + 1)% 5].SetSiblingIndex(baseIndex + 3);
        tfPetCard[(6 - firstIndex + 1)% 5].SetSiblingIndex(baseIndex + 4);
        // Overlay alpha uses the same slot mapping: 0.5 at the edges, 0.25 beside the centre, and
        // 0 on the centre.
        imgBg[(4 - firstIndex + 1) % 5].GetComponent<CanvasGroup>().alpha = 0.5f;
        imgBg[(5 - firstIndex + 1) % 5].GetComponent<CanvasGroup>().alpha = 0.25f;
        imgBg[(6 - firstIndex + 1) % 5].GetComponent<CanvasGroup>().alpha = 0f;
        imgBg[(7 - firstIndex + 1) % 5].GetComponent<CanvasGroup>().alpha = 0.25f;
        imgBg[(8 - firstIndex + 1) % 5].GetComponent<CanvasGroup>().alpha = 0.5f;
    }
}
