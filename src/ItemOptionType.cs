/// <summary>
/// The names build the localization keys "opt_" + name.
/// </summary>
public enum ItemOptionType
{
    None,
    Range,
    ShakeDecrease,
    ExtendArrow,
    WindDecrease,
    BullsShot
}
