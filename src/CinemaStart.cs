/*
 * Opens the PanelPassCG UI when the cinema starts and calls that panel's PassCG method when it
 * ends.
 */
using UnityEngine;

public class CinemaStart : MonoBehaviour, CinemaInterface {
  public void StartAction() {
    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelPassCG);
  }

  public void EndAction() {
    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelPassCG).GetComponent<PanelPassCG>().PassCG();
  }
}
