using UnityEngine;
using DG.Tweening;

/// <summary>
/// Base of panels that take params from UIManager.OpenUI and play an opening animation.
/// </summary>
public abstract class BaseUI : MonoBehaviour
{
    public EnumUIShowAnimStyle animationStyle;

    private const float animTime = 0.3f;

    void Awake()
    {
        OnAwake();
    }

    void Start()
    {
        OnStart();
    }

    protected virtual void OnAwake()
    {
    }

    protected virtual void OnStart()
    {
    }

    protected virtual void SetUI(params object[] uiParams)
    {
    }

    public abstract EnumUIType GetUIType();

    /// <summary>
    /// Called by UIManager.OpenUI each time the panel is opened or shown again, after Awake.
    /// </summary>
    public void Open(params object[] uiParams)
    {
        SetUI(uiParams);
        PlayAnimation();
    }

    /// <summary>
    /// Runs on unscaled time, so a panel opened while the game is paused still appears.
    /// </summary>
    private void PlayAnimation()
    {
        switch (animationStyle)
        {
            case EnumUIShowAnimStyle.CenterScaleBigNormal:
                {
                    transform.localScale = Vector3.zero;
                    transform.DOScale(Vector3.one, animTime).SetUpdate(true);
                    break;
                }
            case EnumUIShowAnimStyle.TopToSlide:
                {
                    SlideIn(new Vector3(0, Screen.height, 0));
                    break;
                }
            case EnumUIShowAnimStyle.DownToSlide:
                {
                    SlideIn(new Vector3(0, -Screen.height, 0));
                    break;
                }
            case EnumUIShowAnimStyle.LeftToSlide:
                {
                    SlideIn(new Vector3(-Screen.width, 0, 0));
                    break;
                }
            case EnumUIShowAnimStyle.RightToSlide:
                {
                    SlideIn(new Vector3(Screen.width, 0, 0));
                    break;
                }
        }
    }

    /// <summary>
    /// Moves the panel from the given offset to the centre of the UI root.
    /// </summary>
    private void SlideIn(Vector3 from)
    {
        transform.localPosition = from;
        transform.DOLocalMove(Vector3.zero, animTime).SetUpdate(true);
    }
}
