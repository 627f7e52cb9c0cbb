/// <summary>
/// Tag strings compared against GameObject tags, as PlayerSword does with ENEMY and GIFTBOX and
/// MeteorsController does when looking up Trap. Each value must exactly match a tag defined in the
/// Unity project.
/// </summary>
public class Tags {
    public const string ITEM = "Item";
    public const string ICON = "IconBoss";
    public const string PLAYER = "Player"; 
    public const string ENEMY = "Enemy";
    public const string ENEMYTRAP = "EnemyTrap";
    public const string BULLET = "Bullet";
    public const string PROTECTED = "Protected"; 
    public const string PROTECTED_BOSS = "ProtectedBoss";
    public const string DRONE = "Drone";
    public const string ENEMANAGER = "EnemyManager";
    public const string BULLETMANAGER = "BulletManager";
    public const string EFFECTMANAGER = "EffectManager";
    public const string ITEMMANAGER = "ItemManager";
    public const string GIFTBOXMANAGER = "GiftBoxManager";
    public const string GIFTBOX = "GiftBox";
    public const string Trap = "Trap";
}
