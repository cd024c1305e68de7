/*
 * Plays a cutscene when enabled and passes its start and end to a CinemaInterface component on the
 * same object. While the cutscene runs, it shows cgObj, can switch the background music to bgAC,
 * sets isCinemaRunning and registers itself in LevelManger.cinemaMgrPlaying. The finish handler
 * reverses these, destroys cgObj and calls EndAction. With no cutscene assigned the handler runs
 * immediately, so EndAction still fires. QuitCG skips a cutscene that is playing.
 */
using UnityEngine;


public class CinemaMgr : MonoBehaviour {
    public CinemaDirector.Cutscene cutscene;//过场动画
    public GameObject cgObj;
    /// <summary>
    /// cg自带音乐
    /// </summary>
    public AudioClip bgAC;
	[System.NonSerialized]
    public bool isCinemaRunning;

    CinemaInterface cinemaInterface;

    void OnEnable()
    {
        // Unity resolves interface types here, so any component implementing CinemaInterface is
        // found.
        cinemaInterface = GetComponent<CinemaInterface>();
        if (cutscene != null){
            cgObj.SetActive(true);
            if (bgAC)
            {
                SoundManager.self.SetPlayBgAC(bgAC);
            }
            cutscene.CutsceneFinished += new CinemaDirector.CutsceneHandler(CutsceneQueue_CutsceneFinished);
			isCinemaRunning = true;
            if (LevelManger.Instance){
                LevelManger.Instance.cinemaMgrPlaying = this;
            }

            //cg 开场动画
            if (cinemaInterface != null)
            {
                cinemaInterface.StartAction();
            }
        }else{
            // Called directly with null sender and arguments; the handler does not use either.
            CutsceneQueue_CutsceneFinished(null, null);
        }
    }
    
    void CutsceneQueue_CutsceneFinished(object sender, CinemaDirector.CutsceneEventArgs e)
    {
        // The check covers a cgObj that is already destroyed or was never assigned.
        if (cgObj){
            Destroy(cgObj);
        }
		isCinemaRunning = false;
        if (LevelManger.Instance){
            LevelManger.Instance.cinemaMgrPlaying = null;
        }
        //cg结束处理
        if (cinemaInterface != null)
        {
            cinemaInterface.EndAction();
        }
    }

    public void QuitCG(){
        if (cutscene != null){
            if (cutscene.State == CinemaDirector.Cutscene.CutsceneState.Playing){
                cutscene.Skip();
            }
        }
    }
}
