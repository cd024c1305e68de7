/*
 * Pickup that heals the player. Explode scatters it along z with a half-second tween, it waits
 * WaitForMoveTm, and then it homes in on the player's controller centre at 10 units per second. It
 * heals by HpAdd times the player's level and disables itself when it touches the player's trigger
 * or lines up within 0.1 on z.
 */
using UnityEngine;
using DG.Tweening;

public class ItemoMoveFly : MonoBehaviour
{
    private Transform ThisTF;
    [System.NonSerialized]
    public bool IsCanCoinMove;
    public int HpAdd;

    public float ExplodeRadiusMin;
    public float ExplodeRadiusMax;
    public float ExplodeHighMin;
    public float ExplodeHighMax;

    public float WaitForMoveTm;
    float tempWaitTm;

    [System.NonSerialized]
    public bool stayForMove;
    void Awake () {
        ThisTF = transform;
	}
    void OnEnable()
    {
        // Resets on every enable, so a reused pickup stays still until Explode is called again.
        IsCanCoinMove = false;
        stayForMove = false;
        ThisTF.GetComponentInChildren<TrailRenderer>().enabled = false;
    }

    void Update () {
        if (Player.Instance == null)
            return;
		if(IsCanCoinMove)
            ThisTF.position = Vector3.MoveTowards(ThisTF.position, Player.Instance.curTransform.position + Player.Instance.characterControllerCenter, 10 * Time.deltaTime);
        else if (stayForMove)
        {
            // The check runs before the timer advances, so homing starts on the frame after the
            // accumulated time reaches WaitForMoveTm.
            if (tempWaitTm >= WaitForMoveTm)
            {
                IsCanCoinMove = true;
                stayForMove = false;
            }
            tempWaitTm += Time.deltaTime;
        }

        if (Mathf.Abs(Player.Instance.curTransform.position.z - ThisTF.position.z) <= 0.1f)
        {
            // For example, HpAdd 5 at level 3 passes 15.
            Player.Instance.SetAddHp(HpAdd * Player.Instance.level);
            this.gameObject.SetActive(false);
        }
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Player.Instance.SetAddHp(HpAdd * Player.Instance.level);
            this.gameObject.SetActive(false);
        }
    }
    public void Explode()
    {
        ThisTF.GetComponentInChildren<TrailRenderer>().enabled = true;
        float Eu = UnityEngine.Random.Range(0, 100);
        // Range(0, 100) yields 0 to 99, so the two directions are equally likely; the backward
        // branch draws between z minus ExplodeRadiusMin and z minus ExplodeRadiusMax.
        float tempMove = Eu >= 50 ? UnityEngine.Random.Range(ThisTF.position.z + ExplodeRadiusMin, ThisTF.position.z + ExplodeRadiusMax) : UnityEngine.Random.Range(ThisTF.position.z - ExplodeRadiusMin, ThisTF.position.z - ExplodeRadiusMax);
        stayForMove = true;
        tempWaitTm = 0;
        ThisTF.DOMoveZ(tempMove, 0.5f);
        ThisTF.DOMoveY(ThisTF.position.y + UnityEngine.Random.Range(ExplodeHighMin, ExplodeHighMax), 0.5f);
    }
}
