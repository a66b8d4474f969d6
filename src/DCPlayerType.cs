/// <summary>
/// The two sides; paddle 0 is player1 and paddle 1 is player2.
/// </summary>
public enum DCPlayerType
{
    player1,
    player2
}
