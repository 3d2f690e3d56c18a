/// <summary>
/// The high explosive grenade.
/// </summary>
public class HighGrenade : Grenade
{
}
