/*
 * A component with empty Start and Update that holds no state.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class ISlot : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
