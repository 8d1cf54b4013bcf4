using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Instantiates the prefabs at the root of Resources by name. Copies carry the prefab's own name
/// without "(Clone)", because heroes are saved and found again by their object name
/// (PlayerCreatorManager.SaveSelectPlayer, Manager.players).
/// </summary>
public class ObjectBuffer
{
    static Dictionary<string, GameObject> buffer = new Dictionary<string, GameObject>();

    /// <summary>
    /// The buffered object of that name: the one made by an earlier call while it is not destroyed,
    /// else a new copy. So the lineup's heroes are one object each, whichever screen asks for them
    /// (PlayerCreatorManager.addPlayers then FindPlayers, TreasureSelect). isActive false hides it,
    /// for callers that only read its components (TreasureData, TreasureSelect).
    /// </summary>
    public static GameObject InstantiateObject(string name, bool isActive)
    {
        GameObject go;
        if (!buffer.TryGetValue(name, out go) || go == null)
        {
            go = CloneObject(name);
            if (go == null)
            {
                return null;
            }
            buffer[name] = go;
        }
        go.SetActive(isActive);
        return go;
    }

    /// <summary>
    /// Always a new copy (the heroes of a battle, a dialog).
    /// </summary>
    public static GameObject CloneObject(string name)
    {
        GameObject prefab = Resources.Load<GameObject>(name);
        if (prefab == null)
        {
            Debug.LogError("ObjectBuffer: no prefab named " + name + " in Resources");
            return null;
        }
        GameObject go = Object.Instantiate(prefab);
        go.name = name;
        return go;
    }
}
