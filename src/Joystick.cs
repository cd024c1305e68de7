/*
 * Virtual thumbstick. The drag's screen position is scaled to a 960-wide reference, and the knob
 * controlcenter follows it within a radius around joystickRect. The sign of the knob's x moves the
 * player left or right. It also lights one of four direction flags from the knob's quadrant and,
 * in FlyShoot mode, sends that direction through SetRaceModeDir instead of moving the player. Drag
 * callbacks only record the pointer and isClick; all the work happens in Update, which also
 * recentres the knob when no mouse button or touch remains.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerClickHandler, IDragHandler, IEventSystemHandler, IInitializePotentialDragHandler, IEndDragHandler
{
    public RectTransform controlcenter;
    public RectTransform controlPad;
    public RectTransform joystickRect;

    public GameObject upFlag;
    public GameObject downFlag;
    public GameObject leftFlag;
    public GameObject rightFlag;

    private float radius;
    private float touchDis;

    [System.NonSerialized]
    public bool isClick;
    private Vector2 clickPosition;

    void Awake()
    {
        // Both values are in the 960-wide reference units. The knob travels up to 57 from centre,
        // and touches farther than 300 leave the knob where it was.
        radius = 57f;
        touchDis = 300;
    }

    void Start()
    {

    }

    void Update()
    {
        JoystickController();

        // This recentres the knob on any release, including one that produces no end-drag event.
        if (!Input.GetMouseButton(0) && Input.touchCount == 0)
        {
            controlcenter.anchoredPosition = Vector2.zero;
            isClick = false;
        }
    }

    public void JoystickController()
    {
        if (isClick)
        {
            // The distance compares the scaled touch point with joystickRect's anchored position,
            // so both must share the reference space.
            float dis = Vector2.Distance(new Vector2(clickPosition.x, clickPosition.y) / Screen.width * 960, joystickRect.anchoredPosition);

            if (dis < touchDis)
            {
                if (dis < radius)
                {
                    controlcenter.anchoredPosition = new Vector2(clickPosition.x / Screen.width * 960 - joystickRect.anchoredPosition.x,
                    clickPosition.y / Screen.width * 960 - joystickRect.anchoredPosition.y);
                }
                else
                {
                    // Outside the radius the offset is scaled to length 57 along the same
                    // direction: an offset of (114, 0) at distance 114 puts the knob at (57, 0).
                    Vector2 pos = (new Vector2(clickPosition.x, clickPosition.y) / Screen.width * 960 - joystickRect.anchoredPosition) * radius / dis;
                    controlcenter.anchoredPosition = pos;
                }
            }

            // Above a distance of 0.25 the player moves only while the game is running and not in
            // FlyShoot mode. A knob x of exactly 0 counts as left.
            if (dis > 0.25f)
            {

                if (Player.Instance)
                {
                    if(GameManager.Instance.gamestate == GameState.GameRun && LevelManger.Instance.curGameMode != GameMode.FlyShoot)
                    {
                        Player.Instance.SetMove(controlcenter.anchoredPosition.x > 0 ? 1 : -1);
                        Player.Instance.SetMoveControlDir(controlcenter.anchoredPosition.x > 0 ? true : false,
                        controlcenter.anchoredPosition.x > 0 ? false : true);
                    }
                }
            }
            else
            {
                // A touch at the very centre stops the player.
                if (Player.Instance)
                {
                    Player.Instance.isRun = false;
                    Player.Instance.CurSpeedZ = 0f;
                    Player.Instance.SetMoveControlDir(false,false);
                }
            }
        }
        else
        {
            // With no touch, the player is stopped unless A or D is held.
            if (Player.Instance && !Input.GetKey(KeyCode.D) && !Input.GetKey(KeyCode.A))
            {
                Player.Instance.isRun = false;
                Player.Instance.CurSpeedZ = 0f;
                Player.Instance.SetMoveControlDir(false,false);
            }
        }
        showDirectionFlag();
    }

    private void showDirectionFlag()
    {
        upFlag.SetActive(false);
        downFlag.SetActive(false);
        leftFlag.SetActive(false);
        rightFlag.SetActive(false);
        if (isClick)
        {
            // The diagonals y = x and y = -x split the quadrants: up when y exceeds |x|, down when
            // y is below -|x|, left when x is at most -|y|, otherwise right. Points on a diagonal
            // fall to a later branch, so (0, 0) shows left and (5, 5) shows right.
            if ((controlcenter.anchoredPosition.y > controlcenter.anchoredPosition.x) && (controlcenter.anchoredPosition.y > -1 * controlcenter.anchoredPosition.x))
            {
                upFlag.SetActive(true);
                downFlag.SetActive(false);
                leftFlag.SetActive(false);
                rightFlag.SetActive(false);
                if (LevelManger.Instance.curGameMode == GameMode.FlyShoot)
                {
                    Player.Instance.SetRaceModeDir(true,false,false);
                }
            }
            else if ((controlcenter.anchoredPosition.y < controlcenter.anchoredPosition.x) && (controlcenter.anchoredPosition.y < -1 * controlcenter.anchoredPosition.x))
            {
                upFlag.SetActive(false);
                downFlag.SetActive(true);
                leftFlag.SetActive(false);
                rightFlag.SetActive(false);
                if (LevelManger.Instance.curGameMode == GameMode.FlyShoot)
                {
                   // In FlyShoot mode, down is sent only once the knob is lower than 20% of
                   // controlPad's height below centre. Otherwise the previous race direction
                   // stays.
                   if(controlcenter.anchoredPosition.y < -controlPad.sizeDelta.y * 0.2f)
                    {
                        Player.Instance.SetRaceModeDir(true, true, false);
                    }
                }
            }
            else if ((controlcenter.anchoredPosition.y >= controlcenter.anchoredPosition.x) && (controlcenter.anchoredPosition.y <= -1 * controlcenter.anchoredPosition.x))
            {
                upFlag.SetActive(false);
                downFlag.SetActive(false);
                leftFlag.SetActive(true);
                rightFlag.SetActive(false);
                if (LevelManger.Instance.curGameMode == GameMode.FlyShoot)
                {
                    Player.Instance.SetRaceModeDir(false, false, false);
                }
            }
            else if ((controlcenter.anchoredPosition.y <= controlcenter.anchoredPosition.x) && (controlcenter.anchoredPosition.y >= -1 * controlcenter.anchoredPosition.x))
            {
                upFlag.SetActive(false);
                downFlag.SetActive(false);
                leftFlag.SetActive(false);
                rightFlag.SetActive(true);
                if (LevelManger.Instance.curGameMode == GameMode.FlyShoot)
                {
                    Player.Instance.SetRaceModeDir(false, false, true);
                }
            }
        }
        else if (LevelManger.Instance.curGameMode == GameMode.FlyShoot)
        {
            Player.Instance.SetRaceModeDir(true, false, false);
        }
    }

    public void OnInitializePotentialDrag(PointerEventData eventData)
    {
        // Starting a drag while savePassChapterI is 0 or less ends the tutorial.
        if (DataManager.Instance.savePassChapterI <= 0)
        {
            DataManager.Instance.SetEndTeach();
        }
        clickPosition = eventData.position;
        isClick = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!isClick)
        {
            return;
        }

        controlcenter.anchoredPosition = Vector2.zero;
        isClick = false;

    }

    public void OnDrag(PointerEventData eventData)
    {
        clickPosition = eventData.position;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A tap clears the stick in the same way as the end of a drag.
        OnEndDrag(null);
    }

}
