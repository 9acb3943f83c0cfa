/// <summary>
/// Slot of an auxiliary battle menu button; none for the main buttons.
/// </summary>
public enum ButtonAuxiliaryType
{
    none,
    b1,
    b2,
    b3,
    b4
}
