/// <summary>
/// Names the two teams that flags, bases, bullets and players belong to.
/// </summary>
public enum Side
{
    Red, Blue
}
