/*
 * Moves the player, or the vehicle that touched it, along the spring path this object belongs to.
 * OnTriggerEnter picks the handler by game mode: Attack mode reacts to the player layer, and any
 * other mode reacts to the board layer. Each handler plays a hit effect and a scale pulse, marks
 * the mover as on this path, and records this spring's index in the path as the start point. It
 * then starts a path tween whose completion hands control back.
 */
using UnityEngine;
using DG.Tweening;

public class Spring : MonoBehaviour
{
    Transform thisTF;
    Transform movePointTF;
    [System.NonSerialized]
    public SpringPath springPath;
    Vector3 initScale;
    public GameObject colliderEffectObj;
    public AudioClip colliderAC;
    public bool playerAC;

    private Tween moveTween;
    private void Awake()
    {
        thisTF = transform;
        // Stored so that each hit's pulse returns to the original scale rather than to a mid-pulse
        // one.
        initScale = thisTF.localScale;
        // Falls back to the parent's SpringPath when none was assigned from code.
        if (springPath == null)
        {
            springPath = thisTF.parent.GetComponent<SpringPath>();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (LevelManger.Instance.curGameMode == GameMode.Attack)
        {
            SetAttackMode(other.gameObject);
        }
        else
        {
            SetShootMode(other.gameObject);
        }
    }

    void SetAttackMode(GameObject obj)
    {
        if (obj.layer == ConstData.PlayerLayer)
        {
            if (colliderEffectObj != null)
            {
                ResourcePool.Instance.Spawn(colliderEffectObj, thisTF.position, Quaternion.identity);
            }
            // Grows to 1.2 times its size over 0.1 s, then shrinks back over 0.5 s.
            thisTF.DOScale(initScale * 1.2f, 0.1f).OnComplete(delegate () { thisTF.DOScale(initScale, 0.5f); });

            // A player already moving on this path is left alone, so touching further springs of
            // the same path does not restart the move.
            if (obj.GetComponent<Player>().pathTF != springPath.thisTF)
            {
                Player player = obj.GetComponent<Player>();
                player.pathTF = springPath.thisTF;
                player.SetMove(false);
                player.isGravity = false;
                player.SetRollLoopState(springPath.rollLoopI);
                player.isOnMovePlane = true;

                // The path point matching this spring becomes startPointI on the shared
                // SpringPath, set before SetPathMove is called.
                for (int i = 0; i < springPath.pathPointTFs.Length; i++)
                {
                    if (thisTF == springPath.pathPointTFs[i])
                    {
                        springPath.startPointI = i;
                        break;
                    }
                }
                // Keeps the player's own height so the facing turn stays level.
                Vector3 movePoint = (new Vector3(springPath.getMovePoints()[springPath.getMovePoints().Length - 1].x, player.curTransform.position.y,
                    springPath.getMovePoints()[springPath.getMovePoints().Length - 1].z));//获取最后一个移动点
                Vector3 forward = movePoint - player.curTransform.position;
                player.curTransform.rotation = Quaternion.LookRotation(forward);
                // Killing the previous tween stops two tweens from driving the same transform.
                if (player.moveTween != null)
                {
                    player.moveTween.Kill();
                }
                // On completion the path, tween, movement, gravity, rotation and animation are
                // restored, and LevelManger receives the player's final x.
                player.moveTween = springPath.SetPathMove(player.curTransform).OnComplete(delegate () {
                    player.pathTF = null;
                    player.moveTween = null;
                    player.SetMove(true);
                    player.isGravity = true;
                    player.ChangeRotation(true);
                    player.SetAnimation(PlayerStateType.Move);
                    player.isOnMovePlane = false;
                    LevelManger.Instance.InitLayerX(player.transform.position.x);
                });
            }
        }
    }

    void SetShootMode(GameObject obj)
    {
        if (obj.layer == ConstData.BoardLayer)
        {
            // While the player rides a vehicle, this spring only turns its own box collider off.
            if (Player.Instance.isOnVehicle)
            {
                GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                if (colliderEffectObj != null)
                {
                    ResourcePool.Instance.Spawn(colliderEffectObj, thisTF.position, Quaternion.identity);
                }
                thisTF.DOScale(initScale * 1.2f, 0.1f).OnComplete(delegate () { thisTF.DOScale(initScale, 0.5f); });

                // As in attack mode, a vehicle already on this path is not restarted.
                if (obj.GetComponent<Vehicle>().pathTF != springPath.thisTF)
                {
                    Vehicle vehicle = obj.GetComponent<Vehicle>();
                    vehicle.pathTF = springPath.thisTF;
                    // isDiscontrol stays set for the length of the tween and is cleared in its
                    // completion.
                    vehicle.isDiscontrol = true;
                    for (int i = 0; i < springPath.pathPointTFs.Length; i++)
                    {
                        if (thisTF == springPath.pathPointTFs[i])
                        {
                            springPath.startPointI = i;
                            break;
                        }
                    }

                    if (vehicle.moveTween != null)
                    {
                        vehicle.moveTween.Kill();
                    }
                    // The completion also resets the vehicle's rotation to zero.
                    vehicle.moveTween = springPath.SetPathMove(vehicle.thisTF).OnComplete(delegate () {
                        vehicle.pathTF = null;
                        vehicle.moveTween = null;
                        vehicle.isDiscontrol = false;
                        vehicle.thisTF.eulerAngles = Vector3.zero;
                    });
                }
            }
        }
    }
}
