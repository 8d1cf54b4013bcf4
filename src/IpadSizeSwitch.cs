/*
 * Scales this object to 0.85 on screens that integer division judges to be 4:3.
 */
using UnityEngine;

public class IpadSizeSwitch : MonoBehaviour
{
    void Awake()
    {
        if (Screen.width / 4 == Screen.height / 3)
        {
            transform.localScale = Vector3.one * 0.85f;
        }
    }
   
}
