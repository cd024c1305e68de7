/*
 * Drives a loading screen with a fill bar, a percent label and a light that slides along the bar.
 * Every frame, Update runs LoadGameObjectPool when SetLoadGamePool has set beLoadGamePool, and
 * LoadLevel otherwise. Pool mode advances the bar in fixed steps, starts an async load of the
 * "Data" scene part-way, holds at 95% while that load runs, then hides itself and opens the
 * chapter goal panel. LoadScene is a coroutine that plays a short fake fill first and then starts
 * loading the named scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PanelLoading : MonoBehaviour
{
    public Image progressImg;
    public Text progressNum;

    public Transform lightTf;
    public Transform particle_load;
    public Transform particle_end;

    private Vector3 disPoint;
    Vector3 initPoint;


    bool isStartLoad;
    private float ProgressShow;

    bool beLoadGamePool;
    float loadprogress = 0;
    private AsyncOperation SceneAsyncOperation_loadpool;

    void Awake()
    {

    }
    void OnEnable()
    {
        progressImg.fillAmount = 0;
        // The percent text is the fill amount times 100, cast to int, so 0.567 shows as 56%.
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
    }

    void Start()
    {
        initPoint = new Vector3(particle_load.position.x, particle_load.position.y, particle_load.position.z);
        // disPoint is the local offset from the start marker to the end marker; it is used to move
        // the light along with the fill.
        disPoint = particle_end.localPosition - particle_load.localPosition;
    }

    void Update()
    {
        if (beLoadGamePool)
        {
            LoadGameObjectPool();
        }
        else
        {
            LoadLevel();
        }
    }

    public void openPanel()
    {
        gameObject.SetActive(true);
        progressImg.fillAmount = 0;
        progressNum.text = "0%";
        gameObject.SetActive(true);

    }
    public void exitPanel()
    {
    }

    /// <summary>
    /// Loads the scene.
    /// </summary>
    public IEnumerator LoadScene(string sceneStr)
    {
        beLoadGamePool = false;
        yield return StartCoroutine(StartLoadScene(sceneStr));
    }
    public IEnumerator StartLoadScene(string sceneStr)
    {
        isStartLoad = false;
        ProgressShow = 0f;
        // Before the real load starts, the bar fills by 0.02 per frame until it reaches 0.98,
        // which takes about 49 frames.
        while (!isStartLoad)
        {
            ShowDisprogressGress();
            yield return 0;
        }

        float DisplayProgress = 0;
        float ToProgress = 0;
        yield return new WaitForEndOfFrame();
        AsyncOperation SceneAsyncOperation = new AsyncOperation();
        SceneAsyncOperation = Application.LoadLevelAsync(sceneStr);
        while (SceneAsyncOperation.isDone)
        {
            ToProgress = SceneAsyncOperation.progress;
            while (DisplayProgress < ToProgress)
            {
                DisplayProgress += 0.01f;
                progressImg.fillAmount = DisplayProgress;
                updateParticleLoad();
                progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
                yield return 0;
            }
        }

        ToProgress = 1.0f;
        while (DisplayProgress < ToProgress)
        {
            DisplayProgress += 0.02f;
            yield return 0;
        }


        // Loading the scene named "Clear" moves the game state to ChooseRole.
        if (sceneStr == "Clear")
        {
            GameManager.Instance.gamestate = GameState.ChooseRole;
        }


        exitPanel();
    }

    void ShowDisprogressGress()
    {
        if (!isStartLoad)
        {
            ProgressShow += 0.02f;
            progressImg.fillAmount = ProgressShow;
            updateParticleLoad();
            progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
            if (ProgressShow >= 0.98f)
            {
                isStartLoad = true;
            }
        }
    }

    void LoadLevel()
    {
        if (!beLoadGamePool)
        {
            return;
        }
        if (loadprogress <= 0.1f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.11f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.12f)
        {
            loadprogress += 0.01f;
            StartCoroutine(StartLoadPool());
        }
        else if (loadprogress <= 0.95f)
        {
            loadprogress += 0.01f;
            {
                if ((SceneAsyncOperation_loadpool != null) && (!SceneAsyncOperation_loadpool.isDone))
                {
                    if (loadprogress > 0.95f)
                    {
                        loadprogress = 0.95f;
                    }
                }
                else
                {
                }
            }

        }
        else if (loadprogress <= 1.0f)
        {
            loadprogress += 0.01f;
            if (loadprogress >= 1.0f)
            {
                exitPanel();
            }
        }

        progressImg.fillAmount = loadprogress;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
    }

    /// <summary>
    /// 更新特效位置.
    /// </summary>
    void updateParticleLoad()
    {
        // At fill 0.5, the light sits halfway along x between the start marker and the end marker.
        Tool.SetLocalPositionX(lightTf, particle_load.localPosition.x + disPoint.x * progressImg.fillAmount);
    }

    public void SetLoadGamePool()
    {
        // Resetting progress to 0 restarts the pool sequence from an empty bar.
        beLoadGamePool = true;
        loadprogress = 0.0f;
        gameObject.SetActive(true);
    }

    void LoadGameObjectPool()
    {
        if (!beLoadGamePool)
        {
            return;
        }
        // Each frame adds 0.01, so reaching 0.12 takes about 12 frames.
        if (loadprogress <= 0.1f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.11f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.12f)
        {
            // In the band above 0.11 and up to 0.12, the frame's step also starts the "Data" scene
            // load.
            loadprogress += 0.01f;
            StartCoroutine(StartLoadPool());
        }
        else if (loadprogress <= 0.95f)
        {
            loadprogress += 0.01f;
            {
                // While the load is running, progress past 0.95 is pulled back to 0.95 each frame,
                // so the bar waits at 95%. Once the load is done, progress passes 0.95 and enters
                // the last band.
                if ((SceneAsyncOperation_loadpool != null) && (!SceneAsyncOperation_loadpool.isDone))
                {
                    if (loadprogress > 0.95f)
                    {
                        loadprogress = 0.95f;
                    }
                }
                else
                {
                }
            }

        }
        else if (loadprogress <= 1.0f)
        {
            loadprogress += 0.01f;
            if (loadprogress >= 1.0f)
            {
                // Clearing the flag first stops Update from running this sequence again after the
                // panel closes.
                beLoadGamePool = false;
                gameObject.SetActive(false);
                // From 0.96, the bar needs a few more frames before it closes and opens
                // PanelChapterGoal.
                UIManager.mInstance.OpenUI(EnumUIType.PanelChapterGoal);
            }
        }

        progressImg.fillAmount = loadprogress;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
    }

    public IEnumerator StartLoadPool()
    {
        yield return new WaitForEndOfFrame();
        SceneAsyncOperation_loadpool = new AsyncOperation();
        // The field holds the async operation whose isDone LoadGameObjectPool polls.
        SceneAsyncOperation_loadpool = Application.LoadLevelAsync("Data");
    }

}
