/// <summary>
/// Role categories, from Player as 0 to FlyShoot as 5, by order.
/// </summary>
public enum RoleBaseType
{
    Player,

    Pet,

    SpaceShip,

    NormalEnemy,

	Boss,

    FlyShoot,
}
