/// <summary>
/// Single-member enum; Game is 0, which is also its default value.
/// </summary>
public enum UserWant
{
    Game,
}
