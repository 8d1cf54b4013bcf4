/*
 * Serializable pairing of an equipment name with its language.
 */
using UnityEngine;

[System.Serializable]
public class ItemNameLocalization
{
	public string equipName;
	public SystemLanguage language;

}
