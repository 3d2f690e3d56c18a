/// <summary>
/// What the zombies read of the player and call on it.
/// </summary>
public interface IPlayerState
{
    bool lockUserBehaviour { get; set; }
    int getHp();
    int getDamageReceiveRate();
    bool canAtmSound();
    bool canGetBurnSound();
    void OnHurt(int hp);
    void GotHurt(float angle);
    void ShowBit();
    void ShowClaw(bool isLeft);
    void SplashBlood();
}
