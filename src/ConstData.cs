/// <summary>
/// Constants shared by the scripts. Layers: 0 is the engine's Default layer, the game's own layers
/// are 8 to 15, and each mask is 1 &lt;&lt; its layer.
/// </summary>
public static class ConstData
{
    public const int GroundLayer = 8;
    public const int PlayerLayer = 9;
    public const int EnemyLayer = 10;
    public const int PetLayer = 11;
    public const int BoardLayer = 12;
    private const int BridgeLayer = 13;
    public const int ShieldLayer = 14;
    private const int VehicleLayer = 15;

    public const int DefaultLayerMask = 1 << 0;
    public const int GroundLayerMask = 1 << GroundLayer;
    public const int PlayerLayerMask = 1 << PlayerLayer;
    public const int EnemyLayerMask = 1 << EnemyLayer;
    public const int BoardLayerMask = 1 << BoardLayer;
    public const int BridgeLayerMask = 1 << BridgeLayer;
    public const int ShieldLayerMask = 1 << ShieldLayer;
    public const int VehicleLayerMask = 1 << VehicleLayer;

    /// <summary>
    /// One name a saved hero (RolesId order); GameItemManager keys the backpacks by these.
    /// </summary>
    public static readonly string[] RoleNames = { "LYX" };

    /// <summary>
    /// Most goods one backpack holds.
    /// </summary>
    public const int MaxEquitmentCount = 20;

    /// <summary>
    /// Highest vertical speed, up or down, that gravity gives a hero or pet.
    /// </summary>
    public const float RoleMaxSpeeY = 30f;

    /// <summary>
    /// Enemy.catchedType (the animator's "ControlledI") of an enemy held by the fatal skill.
    /// </summary>
    public const int EnemyFatalCatchedType = 1;
}
