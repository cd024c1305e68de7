/*
 * Turns horizontal drags into left or right callbacks and a click into a click callback. The
 * callbacks come from setMoveAction, and the three public handlers take BaseEventData so they can
 * be bound to EventSystem events. On Android it reads the single touch, on other platforms the
 * mouse.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class SlideEventTrigger : MonoBehaviour
{
    System.Action BtnLeft;
    System.Action BtnRight;
    System.Action BtnClick;

    /// <summary>
    /// Screen x in pixels at the last begin-drag or drag event.
    /// </summary>
    float LastMousePositionX = 0;

    void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}


    public void setMoveAction(System.Action btnleft, System.Action btnright, System.Action btnclick)
    {
        BtnLeft = btnleft;
        BtnRight = btnright;
        BtnClick = btnclick;
    }

    public void SetBeginDrag(BaseEventData baseEventData)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount == 1)
            {
                LastMousePositionX = Input.GetTouch(0).position.x;
            }
        }
        else
        {
            LastMousePositionX = Input.mousePosition.x;
        }
    }

    public void SetDrag(BaseEventData baseEventData)
    {
        float ChangeX = 0;

        if (Application.platform == RuntimePlatform.Android)
        {
            // With no touch or two or more fingers the event is ignored and the stored x is kept.
            if (Input.touchCount == 1)
            {
                ChangeX = Input.GetTouch(0).position.x - LastMousePositionX;
                // The 50 px threshold is measured per drag event, not over the whole gesture:
                // moving right calls BtnLeft, moving left calls BtnRight, e.g. last x 300, now 360
                // gives ChangeX 60 and BtnLeft.
                if (ChangeX >= 50)
                {
                    BtnLeft();
                }
                else if (ChangeX <= -50)
                {
                    BtnRight();
                }
                // Updated on every event, so a drag that moves under 50 px between events never
                // fires.
                LastMousePositionX = Input.GetTouch(0).position.x;
            }
        }
        else
        {
            ChangeX = Input.mousePosition.x - LastMousePositionX;
            if (ChangeX >= 50)
            {
                BtnLeft();
            }
            else if (ChangeX <= -50)
            {
                BtnRight();
            }
            LastMousePositionX = Input.mousePosition.x;
        }
    }

    public void PointClick(BaseEventData baseEventData)
    {
        // Does nothing until setMoveAction has supplied a click callback.
        if (BtnClick != null)
        {
            BtnClick();
        }
    }
}
