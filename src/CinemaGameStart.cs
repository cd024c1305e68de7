/*
 * Cutscene callbacks: opens the pass-CG panel at the start; at the end, through a delayed
 * Tool.SetCoroutine call, enables the camera object, initialises the player and switches to the
 * game panel, closing the CG and loading panels.
 */
using UnityEngine;

/// <summary>
/// 过场动画时间
/// </summary>
public class CinemaGameStart : MonoBehaviour,CinemaInterface 
{
    public GameObject cameraManager;
    public void StartAction()
    {
        UIManager.mInstance.OpenUI(EnumUIType.PanelPassCG);
    }

    public void EndAction()
    {
        Tool.SetCoroutine(this, delegate
        {
            cameraManager.gameObject.SetActive(true);
            SceneManager.Instance.InitPlayer();
            UIManager.mInstance.OpenUI(EnumUIType.GamePanel);
            // The pass-CG panel is closed only when it is open, while the loading panel is closed
            // unconditionally.
            if (UIManager.mInstance.GetUIObject(EnumUIType.PanelPassCG))
            {
                UIManager.mInstance.CloseUI(EnumUIType.PanelPassCG);
            }
            UIManager.mInstance.CloseUI(EnumUIType.PanelLoading);
        }, 1, false);
    }
}
