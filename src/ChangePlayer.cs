/*
 * Trigger that reacts when the player or pet enters, may open the mid-chapter story panel, and
 * then destroys itself so it fires only once.
 */
using UnityEngine;
using System.Diagnostics;

[RequireComponent(typeof(BoxCollider))]
public class ChangePlayer : MonoBehaviour
{

    private void Awake()
    {

    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == ConstData.PlayerLayer || other.gameObject.layer == ConstData.PetLayer)
        {
            // The story opens only when savePassChapterI is -1 and GetIsCanTemUse(3) is true. The
            // first story dialog entry is marked not shown before the chapter-middle dialog is
            // looked up.
            if (DataManager.Instance.savePassChapterI == -1 && SceneManager.Instance.GetIsCanTemUse(3))
            {
                StoryDialogMgr.self.storyDialog[0].beShow = false;
                if (StoryDialogMgr.self.beShowDialog(DataManager.Instance.selectChapterI, DialogPath.Path_ChapterMiddle) != null)
                {
                    UIManager.Instance.OpenUI(EnumUIType.PanelJuqing);
                    UIManager.Instance.GetUIObject(EnumUIType.PanelJuqing).GetComponent<PanelJuqing>().Init(DataManager.Instance.selectChapterI, DialogPath.Path_ChapterMiddle);
                    UIManager.Instance.panelGame.HideAllUI(true);
                }
            }
            // The trigger is destroyed whether or not the story opened, so later entries never
            // trigger it again.
            GameObject.Destroy(gameObject);


        }
    }


    /// <summary>
    /// Calls to this method compile only when UNITY_EDITOR is defined. It logs an error when the
    /// object's layer is not ConstData.ShieldLayer.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    void Check()
    {
        if (gameObject.layer != ConstData.ShieldLayer)
        {
            UnityEngine.Debug.LogError(gameObject.name + "的layer层级设为Shield层");
        }
    }

}
