/*
 * Pairs a potion description with the language it is written in.
 */
using UnityEngine;
using System;

[Serializable]
public class PotionLocalization
{
    public string potionInfo;//药剂描述
    public SystemLanguage language;//药剂选择的语言
}
