using UnityEngine;
using DG.Tweening;

/// <summary>
/// Coin dropped by a dead enemy. CoinExplode scatters it along z, waits WaitForMoveTm, then it
/// flies to the player, who gets CoinNum coins (Player.SetAddCoin).
/// </summary>
public class Coin : MonoBehaviour
{
    public int CoinNum = 1;

    public float ExplodeRadiusMin;
    public float ExplodeRadiusMax;
    public float ExplodeHighMin;
    public float ExplodeHighMax;

    public float WaitForMoveTm;

    private Transform ThisTF;
    private bool IsCanCoinMove;
    private bool stayForMove;
    private float tempWaitTm;

    void Awake()
    {
        ThisTF = transform;
    }

    void OnEnable()
    {
        IsCanCoinMove = false;
        stayForMove = false;
    }

    void Update()
    {
        if (Player.Instance == null)
            return;
        if (IsCanCoinMove)
        {
            Vector3 targetPos = Player.Instance.curTransform.position + Player.Instance.characterControllerCenter;
            ThisTF.position = Vector3.MoveTowards(ThisTF.position, targetPos, 10 * Time.deltaTime);
            if (ThisTF.position == targetPos)
            {
                Player.Instance.SetAddCoin(CoinNum);
                gameObject.SetActive(false);
            }
        }
        else if (stayForMove)
        {
            tempWaitTm += Time.deltaTime;
            if (tempWaitTm >= WaitForMoveTm)
            {
                IsCanCoinMove = true;
                stayForMove = false;
            }
        }
    }

    public void CoinExplode()
    {
        // Forward or backward on z with even odds, between the two radii.
        float move = UnityEngine.Random.Range(ExplodeRadiusMin, ExplodeRadiusMax);
        if (UnityEngine.Random.Range(0, 100) < 50)
        {
            move = -move;
        }
        stayForMove = true;
        tempWaitTm = 0;
        ThisTF.DOMoveZ(ThisTF.position.z + move, 0.5f);
        ThisTF.DOMoveY(ThisTF.position.y + UnityEngine.Random.Range(ExplodeHighMin, ExplodeHighMax), 0.5f);
    }
}
