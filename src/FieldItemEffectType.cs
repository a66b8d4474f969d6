/// <summary>
/// What a broken field block does (FieldItemBehaviour.effectType). Normal blocks, including the
/// moving and rotating ones, do nothing but break.
/// </summary>
public enum FieldItemEffectType
{
    Normal,
    Freeze,
    Slow,
    Enlarger,
    AddPuck,
    Keeper
}
