/// <summary>
/// Three item kinds, numbered 0 to 2 in declared order.
/// </summary>
public enum ItemType
{
    Paddle,
    Puck,
    Field
}
