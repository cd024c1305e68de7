/*
 * Drives the game settings panel: a sound on/off switch, a choice between two control schemes, and
 * help and about sub-views that replace the option view while open. On start it mirrors the
 * SoundManager's global sound flag and the saved control kind into the on/off icons and the two
 * toggles. Confirming writes the toggle choice back to DataManager, saves, and closes the panel.
 * While enabled, the panel pushes a back handler onto UIManager's PanelAction list and pops it
 * again when disabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PanelGameSetting : MonoBehaviour
{
    public Transform panelOption;
    public Transform panelAbout;
    public Transform panelHelp;
    public Button btnAbout;
    public Button btnHelp;
    public Button btnMore;
    public Button btnAboutSure;
    public Button btnHelpSure;
    public Transform musicOn;
    public Transform musicOff;
    public Toggle togForward;
    public Toggle togCross;
    public Transform tfContent;
    public Button btnMoveDown;
    public Text helpContent;
    public Text aboutContent;
    public Transform moreTF;

    void Awake()
    {

    }

    void Start()
    {
        // The two icons are always set to opposite states, so exactly one of them is visible.
        musicOn.gameObject.SetActive(SoundManager.self.beAllSoundPlay);
        musicOff.gameObject.SetActive(!SoundManager.self.beAllSoundPlay);


        // controlKind 2 selects the cross toggle; every other value, including 0, selects forward.
        if(DataManager.Instance.controlKind==2)
        {
            togCross.isOn = true;
        }
        else
        {
            togForward.isOn = true;
        }
    }

    void OnEnable()
    {
        // The pushed delegate lets the shared back action close this panel through BtnBack.
        UIManager.mInstance.PanelAction.Add(delegate { BtnBack(); });
    }

    void OnDisable()
    {
        // Removes the last entry, which matches this panel's push only when panels close in the
        // reverse order they opened; the count check avoids an exception on an empty list.
        if (UIManager.mInstance.PanelAction.Count >= 1)
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
        }
    }

    /// <summary>
    /// Buttons the sound.
    /// </summary>
	public void BtnSound()
    {
        // The click sound plays before the toggle, so it is still heard when sound is being
        // switched off.
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        if(SoundManager.self.beAllSoundPlay)
        {
            SoundManager.self.SetAllSoundStop();
        }
        else
        {
            SoundManager.self.SetAllSoundPlay();
            // Turning sound back on also restarts the background track.
            SoundManager.self.SetPlayBgAC(SoundManager.self.bg_miracal);
        }

        musicOn.gameObject.SetActive(SoundManager.self.beAllSoundPlay);
        musicOff.gameObject.SetActive(!SoundManager.self.beAllSoundPlay);

        // Returns to the option view whichever sub-view was open.
        panelOption.gameObject.SetActive(true);
        panelAbout.gameObject.SetActive(false);
        panelHelp.gameObject.SetActive(false);

    }

    public void BtnHelp()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        panelOption.gameObject.SetActive(false);
        panelHelp.gameObject.SetActive(true);
    }

    public void BtnAbout()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        panelOption.gameObject.SetActive(false);
        panelAbout.gameObject.SetActive(true);
    }

    public void BtnMore()
    {

    }

    public void BtnBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        UIManager.mInstance.CloseUI(EnumUIType.PanelGameSetting);
    }

    public void BtnConfirmAbout()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        panelAbout.gameObject.SetActive(false);
        panelOption.gameObject.SetActive(true);
    }

    public void BtnConfirmHelp()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        panelHelp.gameObject.SetActive(false);
        panelOption.gameObject.SetActive(true);
    }

    public void OnClickSure()
    {
        // If neither toggle is on, controlKind keeps its old value but is still saved.
        if(togForward.isOn)
        {
            DataManager.Instance.controlKind = 1;
        }
        else if(togCross.isOn)
        {
            DataManager.Instance.controlKind = 2;
        }

        DataManager.Instance.SetSaveData();
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        UIManager.mInstance.CloseUI(EnumUIType.PanelGameSetting);
    }

    public void OnClickBackOption()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        panelOption.gameObject.SetActive(true);
        panelAbout.gameObject.SetActive(false);
        panelHelp.gameObject.SetActive(false);
    }

    public void OnClickMoveDown()
    {
        StartCoroutine(SlowMove());
    }

    IEnumerator SlowMove()
    {
        // Moves the content up by 100 units per second until its local y reaches 83.9; at 60
        // frames per second each step is about 1.67 units. Each click starts its own coroutine, so
        // repeated clicks run side by side and their steps add up.
        while (tfContent.localPosition.y < 83.9f)
        {
            tfContent.localPosition += new Vector3(0, Time.deltaTime * 100, 0);
            yield return 0;
        }
    }
}
