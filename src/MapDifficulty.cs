/// <summary>
/// Map difficulty, as the int that PassDataManager keys its per-difficulty records by
/// (Manager.difficultyLevel); Normal is 0.
/// </summary>
public enum MapDifficulty
{
    Normal = 0
}
