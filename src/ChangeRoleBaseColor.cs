/*
 * Cycles the role's colour between colorA and colorB. It blends toward the target over changeCD
 * seconds, snaps to the target, and holds for that colour's stay time. Then it reverses direction.
 */
using UnityEngine;

public class ChangeRoleBaseColor : MonoBehaviour {
    public Color colorA;
    public float stayTmA;
    public Color colorB;
    public float stayTmB;
    bool isStay;
    float endStayTm;

    Color color;
    Color targetColor;

    Color changeSpeed;

    public float changeCD;      //色变周期
    float changeTm;

    public RoleBase role;

    void OnEnable() {
        role.SetColor(colorA);
        color = colorA;
        targetColor = colorB;
        changeTm = Time.time + changeCD;
        // Speed per second per channel, e.g. from 0 to 1 over a changeCD of 2 gives 0.5.
        changeSpeed = (targetColor - color) / changeCD;
        isStay = false;
    }

    void Update() {
        if (isStay && Time.time > endStayTm)
            isStay = false;

        if (isStay) return;

        if (Time.time > changeTm) {
            role.SetColor(targetColor);
            changeTm = Time.time + changeCD;

            //存储时间
            changeTm += targetColor == colorA ? stayTmA : stayTmB;
            isStay = true;
            endStayTm = targetColor == colorA ? Time.time + stayTmA : Time.time + stayTmB;

            targetColor = targetColor == colorA ? colorB : colorA;
            // Measured from the blended colour, not the snapped target, so any drift carries into
            // the next leg.
            changeSpeed = (targetColor - color) / changeCD;
        }

        color += changeSpeed * Time.deltaTime;
        role.SetColor(color);
    }
}
