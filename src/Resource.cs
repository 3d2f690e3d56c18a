/// <summary>
/// An amount of cash and gold given to the player.
/// </summary>
public struct Resource
{
    public int cash;
    public int gold;
}
