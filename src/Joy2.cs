/*
 * Left/right touch pad that turns the side of a drag relative to rtJoy2 into isClickLeft or
 * isClickRight. Each frame it moves the player one way, or stops it, based on those flags. Drag
 * callbacks set the flags, and ending a drag or a click clears both. Update applies movement
 * through PadControl, then enlarges and shifts the pressed arrow.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Joy2 : MonoBehaviour, IPointerClickHandler, IDragHandler, IEventSystemHandler, IInitializePotentialDragHandler, IEndDragHandler
{

    public RectTransform rtJoy2;
    public Button btnMoveLeft;
    public Button btnMoveRight;

    public Transform tfLeft;
    public Transform tfRight;


    public bool isClickLeft;
    public bool isClickRight;
    private Vector2 clickPosition;
    private Vector2 relativePosition;

    void Start()
    {

    }

    void Update()
    {
        PadControl();

        // The pressed arrow grows to scale 1.2 and moves out from 46 to 55.2. tfRight keeps a
        // negative x scale so it stays mirrored.
        if (isClickLeft)
        {
            tfLeft.localScale = new Vector3(1.2f, 1.2f, 1f);
            tfRight.localScale = new Vector3(-1f, 1f, 1f);
			Tool.SetLocalPositionX (tfLeft, -55.2f);
			Tool.SetLocalPositionX(tfRight, 46f);
        }
        else if (isClickRight)
        {
            tfLeft.localScale = new Vector3(1f, 1f, 1f);
            tfRight.localScale = new Vector3(-1.2f, 1.2f, 1f);
			Tool.SetLocalPositionX (tfLeft, -46f);
			Tool.SetLocalPositionX(tfRight, 55.2f);
        }
        else
        {
            tfLeft.localScale = new Vector3(1f, 1f, 1f);
            tfRight.localScale = new Vector3(-1f, 1f, 1f);
			Tool.SetLocalPositionX (tfLeft, -46f);
			Tool.SetLocalPositionX(tfRight, 46f);
        }
    }

    public void OnClickLeftDown()
    {
        isClickLeft = true;
    }

    public void OnClickLeftUp()
    {
    }


    public void OnClickRightDown()
    {
        isClickRight = true;
    }

    public void OnClickRightUp()
    {
        isClickRight = false;
    }


    public void OnInitializePotentialDrag(PointerEventData eventData)
    {
        // Touching the pad while savePassChapterI is 0 or less ends the tutorial.
        if (DataManager.Instance.savePassChapterI <= 0)
        {
            DataManager.Instance.SetEndTeach();
        }
        clickPosition = eventData.position;
        // Screen coordinates are scaled to a 960-wide reference, with both axes divided by width.
        // On a 1920-wide screen a touch at x 1000 becomes 500, and with rtJoy2 at x 480 the offset
        // of 20 selects right. An offset of exactly 0 keeps the previous flags.
        relativePosition = new Vector2(eventData.position.x / Screen.width * 960 - rtJoy2.anchoredPosition.x,
                eventData.position.y / Screen.width * 960 - rtJoy2.anchoredPosition.y );
        if (relativePosition.x > 0)
        {
            isClickLeft = false;
            isClickRight = true;
        }
        else if (relativePosition.x < 0)
        {
            isClickLeft = true;
            isClickRight = false;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!isClickLeft && !isClickRight)
        {
            return;
        }

        isClickLeft = false;
        isClickRight = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        clickPosition = eventData.position;

        relativePosition = new Vector2(eventData.position.x / Screen.width * 960 - rtJoy2.anchoredPosition.x,
                eventData.position.y / Screen.width * 960 - rtJoy2.anchoredPosition.y );
        if (relativePosition.x > 0)
        {
            isClickLeft = false;
            isClickRight = true;
        }
        else if (relativePosition.x < 0)
        {
            isClickLeft = true;
            isClickRight = false;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A tap without a drag clears both flags through OnEndDrag, which ignores its argument.
        OnEndDrag(null);

    }

    private void PadControl()
    {
        //控制左右
        if (!isClickLeft && !isClickRight || (isClickLeft == true && isClickRight == true))
        {
            if (Player.Instance && !Input.GetKey(KeyCode.D) && !Input.GetKey(KeyCode.A))
            {
                Player.Instance.isRun = false;
                Player.Instance.CurSpeedZ = 0f;
                Player.Instance.SetMoveControlDir(false, false);
            }
        }
        else //只有一个按键按下
        {
            if (isClickLeft)
            {
                // SetMove receives -1 for left and 1 for right. SetMoveControlDir takes the right
                // flag first, then the left.
                Player.Instance.SetMove(-1);
                Player.Instance.SetMoveControlDir(false, true);
            }
            else if (isClickRight)
            {
                Player.Instance.SetMove(1);
                Player.Instance.SetMoveControlDir(true, false);
            }
        }
    }
}
