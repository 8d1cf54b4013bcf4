using UnityEngine;

/// <summary>
/// Every scene change goes through here, so fromLevel always names the scene the player left, and
/// each scene starts at normal speed: Time.timeScale is global and survives a load, and only the
/// battle (EnemyManager.Awake) sets its own.
/// </summary>
public class LoadingManager
{
    public static string fromLevel;

    public static void LoadingLevel(string levelName)
    {
        fromLevel = Application.loadedLevelName;
        Time.timeScale = MySettings.NormalScale;
        Application.LoadLevel(levelName);
    }
}
