/// <summary>
/// Which of the two ball groups a player's balls belong to.
/// </summary>
public enum BallKind
{
    solid,
    stripe
}
