/*
 * Fades the _TintColor of the listed renderers with DOTween over continueTm each time the object
 * is enabled. The fade goes either to transparent white or back to the colors recorded in Awake.
 * On disable it kills the tweens and restores those colors at once. Renderers without _TintColor
 * are skipped by the fade.
 */
using UnityEngine;
using DG.Tweening;
public class FadeHide : MonoBehaviour {
    public bool isHide;
    public float continueTm;
    public Renderer[] renderers;
    /// <summary>
    /// Records each renderer's starting tint, by index. It is read by both the fade back and the
    /// reset on disable.
    /// </summary>
    private Color[] oriColors;
    private void Awake(){
        oriColors = new Color[renderers.Length];
        for (int i = 0; i < oriColors.Length; i++) {
            if (renderers[i].material.HasProperty("_TintColor")) 
            {
                oriColors[i] = renderers[i].material.GetColor("_TintColor");
            }
            else
            {
                // A placeholder so that the indices stay aligned with renderers.
                oriColors[i] = new Color(1,1,1,0);
            }
           
        }
    }

    private void OnEnable()
    {
        SetHide(isHide);
    }

    void SetHide(bool isHide)
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            if(renderers[i].material.HasProperty("_TintColor"))
            {
                if(isHide)
                {
                    renderers[i].material.DOColor(new Color(1, 1, 1, 0), "_TintColor", continueTm);
                }
                else
                {
                    renderers[i].material.DOColor(oriColors[i], "_TintColor", continueTm);
                }
            }
           
        }
    }

    void OnDisable(){
        for (int i = 0; i < renderers.Length; i++) {
            // Stops any fade still running; otherwise it could overwrite the restored color.
            renderers[i].material.DOKill();
            renderers[i].material.SetColor("_TintColor",oriColors[i]);
        }
    }
}
