/// <summary>
/// The game modes; Build's storyboard selects Single at Ready.
/// </summary>
public enum DCGameMode
{
    Single,
    Vs,
    Champion
}
