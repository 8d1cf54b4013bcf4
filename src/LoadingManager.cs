using UnityEngine;

/// <summary>
/// Every scene change goes through here, so fromLevel always names the scene the player left.
/// </summary>
public class LoadingManager
{
    public static string fromLevel;

    public static void LoadingLevel(string levelName)
    {
        fromLevel = Application.loadedLevelName;
        Application.LoadLevel(levelName);
    }
}
