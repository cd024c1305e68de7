/*
 * Short text tip that destroys itself 0.6 s after Init, counting in unscaled time so it still
 * expires while the game is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoTip : MonoBehaviour
{
    public Text                                                     textContent;

    private float                                                   life = 0.6f;

    public void Init(string content)
    {
        textContent.text = content;
        life = 0.6f;
    }

    void Update ()
    {
        if (life <= 0f)
        {
            Destroy(gameObject);
        }
        else
        {
            life -= Time.unscaledDeltaTime;
        }
    }

}
