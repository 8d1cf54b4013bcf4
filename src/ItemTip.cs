/*
 * Shows a sprite as a tip at the mouse's world position by scaling the object to full size, and
 * hides it again by scaling to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTip : MonoBehaviour {
        
    private Image image;
    private Camera cameraRoot;

    void Awake () {
        image = GetComponent<Image>();
    }

    public void Play(Sprite sprite) {
        transform.localScale = Vector3.one;
        image.sprite = sprite;
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = pos;
    }

    public void Stop() {
        // Zero scale hides the tip while the object and its Image stay active.
        transform.localScale = Vector3.zero;
    }

    void Update () {
    
    }
}
