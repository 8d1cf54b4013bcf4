/// <summary>
/// Star counts passed to LevelInfos.LevelClear(int); an int constant so it needs no cast.
/// </summary>
public static class levelStars
{
    public const int three = 3;
}
