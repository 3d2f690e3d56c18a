using System;

/// <summary>
/// The items the player owns, by id; a new player has three of each.
/// </summary>
[Serializable]
public class UserPack
{
    [Serializable]
    public class PackItem
    {
        public string id;
        public int num;
    }

    public PackItem[] items = Array.ConvertAll(new[] { "healthRecover", "burnGrenade", "highGrenade", "normalGrenade", "zombieAttractTarget", "timeFreeze", "headLargen" }, id => new PackItem { id = id, num = 3 });
}
