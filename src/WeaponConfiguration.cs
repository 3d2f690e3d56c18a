/// <summary>
/// The items a mission uses; each id names the player's pack item.
/// </summary>
public class WeaponConfiguration
{
    /// <summary>
    /// Damage stays 0 unless it is set, and ids are compared as plain strings by the lookups in
    /// GameZomSetting.
    /// </summary>
    public class ShopItem
    {
        public string id;
        public float damage;
    }

    /// <summary>
    /// Items that do no harm keep the default damage of 0.
    /// </summary>
    public ShopItem healthRecover = new ShopItem { id = "healthRecover" };
    public ShopItem burnGrenade = new ShopItem { id = "burnGrenade", damage = 300f };
    public ShopItem highGrenade = new ShopItem { id = "highGrenade", damage = 400f };
    public ShopItem normalGrenade = new ShopItem { id = "normalGrenade", damage = 200f };
    public ShopItem zombieAttractTarget = new ShopItem { id = "zombieAttractTarget" };
    public ShopItem timeFreeze = new ShopItem { id = "timeFreeze" };
    public ShopItem headLargen = new ShopItem { id = "headLargen" };
}
