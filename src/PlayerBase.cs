/// <summary>
/// Contract for a player state, with an enter hook and an update hook that both receive the
/// PlayerGeneral instance.
/// </summary>
public interface PlayerBase
{
    void EnterState(PlayerGeneral movement);
    void UpdateState(PlayerGeneral movement);
}
