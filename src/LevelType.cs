/// <summary>
/// Level numbers as Constants.selectedLevel holds them: level 1 is 0, level 2 is 1, level 3 is 2.
/// </summary>
public static class LevelType
{
    public const int Level1 = 0;
    public const int Level2 = 1;
    public const int Level3 = 2;
}
