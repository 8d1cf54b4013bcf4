/*
 * Returns a fixed path under Application.dataPath with tag appended.
 */
using UnityEngine;

public class EasySaveManager : MonoBehaviour {
    public static string GetSavePath(string tag)
    {
        return Application.dataPath + "/ZZZ-TinyWOW/prefabs/Enemys/slash.txt?tag=" + tag;
    }
}
