/// <summary>
/// The burning grenade.
/// </summary>
public class BurnGrenade : Grenade
{
}
