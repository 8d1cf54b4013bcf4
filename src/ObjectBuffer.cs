using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Instantiates the prefabs at the root of Resources by name. Each prefab is loaded once and kept.
/// Copies carry the prefab's own name without "(Clone)", because heroes are saved and found again by
/// their object name (PlayerCreatorManager.SaveSelectPlayer, Manager.players).
/// </summary>
public class ObjectBuffer
{
    static Dictionary<string, GameObject> buffer = new Dictionary<string, GameObject>();

    /// <summary>
    /// isActive false gives a hidden copy that has run Awake, for callers that only read its
    /// components (TreasureData, TreasureSelect).
    /// </summary>
    public static GameObject InstantiateObject(string name, bool isActive)
    {
        GameObject prefab;
        if (!buffer.TryGetValue(name, out prefab) || prefab == null)
        {
            prefab = Resources.Load<GameObject>(name);
            if (prefab == null)
            {
                Debug.LogError("ObjectBuffer: no prefab named " + name + " in Resources");
                return null;
            }
            buffer[name] = prefab;
        }
        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.name = name;
        if (!isActive)
        {
            go.SetActive(false);
        }
        return go;
    }

    public static GameObject CloneObject(string name)
    {
        return InstantiateObject(name, true);
    }
}
