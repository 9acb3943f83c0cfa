/// <summary>
/// Side a battle troop fights for.
/// </summary>
public enum Owner
{
    player,
    enemy
}
