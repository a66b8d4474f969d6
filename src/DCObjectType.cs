/// <summary>
/// The kind of object a sound belongs to (DCAudioData.oType).
/// </summary>
public enum DCObjectType
{
    None
}
