/*
 * Serializable pair holding a tag name and the GameObject it names.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TipTarget
{
    public string tagName;
    public GameObject target;
}
