/*
 * Summoned minion that starts in Move and can be neither adsorbed nor grabbed. When disabled it
 * removes itself from its host's list. SubOnDisable dereferences host, so SetHost has to have run
 * by then.
 */
using System;

public class XiaoDi : Enemy
{
    [NonSerialized]
    public MeleeBlewEnemy host;

    protected override void InitData()
    {
        ChangeStateOut(StateType.Move);
    }

    public void SetHost(MeleeBlewEnemy meleeBlewEnemy)
    {
        this.host = meleeBlewEnemy;
    }

    public override bool GetIsCanBeAdsorption()
    {
        return false;
    }

    public override bool GetIsCanBeGrab()
    {
        return false;
    }

    protected override void SubOnDisable()
    {
        host.Remove(this);
    }
}
