/*
 * Four seconds after being enabled, sets the game state to Pause and hides this object.
 */
using UnityEngine;


public class Loading : MonoBehaviour {

    void OnEnable()
    {
        Debug.Log("loading 3s ");
        Invoke("loadEnd", 4f);
    }

    void loadEnd()
    {
        GameManager.Instance.gamestate = GameState.Pause;          // 显示假暂停界面

        gameObject.SetActive(false);
    }


}
