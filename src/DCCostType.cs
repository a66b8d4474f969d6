/// <summary>
/// Price kinds; DCCostControl shows "-", "0" or the amount.
/// </summary>
public enum DCCostType
{
    notAvailable,
    free,
    gold
}
