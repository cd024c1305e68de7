/*
 * Pooled floating tip: Init parents it under father at a fixed offset, picks the sprite by kind
 * and starts the life countdown, and it deactivates itself for pool reuse once life runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiTips : MonoBehaviour
{
    public Image    imageShow;
    
    public Sprite[] spUpTips;

    public float life;

    float curLife;

    Transform myTf;
    void Awake()
    {
        myTf = transform;
    }

    public void Init(Transform father, int kind)
    {
        curLife = life;
        myTf.SetParent(father);
        myTf.localScale = new Vector3(1, 1, 1);
        // Sits 100 units above father and 500 units toward negative z.
        myTf.localPosition = new Vector3(0, 100, -500);

        // kind indexes spUpTips directly and must be within its length.
        imageShow.sprite = spUpTips[kind];
    }

	void Update ()
    {
        if (curLife <= 0f)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // Scaled time at normal speed, real time otherwise, so the tip still expires when
            // timeScale is 0.
            if (Time.timeScale == 1f)
            {
                curLife -= Time.deltaTime;
            }
            else
            {
                curLife -= Time.unscaledDeltaTime;
            }
            
        }
    }

   
}
