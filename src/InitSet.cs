/*
 * Awake stores this component in the static instance field, deletes all PlayerPrefs when
 * isClearAll is set, and then initialises GMGSDK with a new SDKCallbackImpl. isPassAllChapter and
 * hideEnemyLog are not read in this class.
 */
using UnityEngine;
using GMGSDK;

public class InitSet : MonoBehaviour
{
    public static InitSet instance;

    public bool isClearAll;
    public bool isPassAllChapter;
    public bool hideEnemyLog;

    void Awake()
    {
        instance = this;
        if (isClearAll)
        {
            PlayerPrefs.DeleteAll();
        }
        GMGSDK.GMGSDK.Init(new SDKCallbackImpl());
    }
}
