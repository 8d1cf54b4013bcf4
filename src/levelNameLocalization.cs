/*
 * Pairs a level name with its language; LevelInfos matches it against the system language.
 */
using UnityEngine;
using System;

[Serializable]
public class levelNameLocalization {
    public string levelName;
    public SystemLanguage language;
}
