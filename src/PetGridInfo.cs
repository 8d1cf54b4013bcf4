/*
 * Plain non-component holder for one pet grid cell's objects and id.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetGridInfo {
    public Image icon;
    public GameObject selected;
    public GameObject toBattle;
    public GameObject petGrid;
    public int petId;
}
