/// <summary>
/// Action of a main battle menu button; none for the auxiliary buttons.
/// </summary>
public enum ButtonMainType
{
    none,
    attack,
    hability,
    item
}
