// Plain stand-in for the Unity engine (UnityEngine.UI): Graphic and the graphics src uses (Text, Image) plus
// BaseVertexEffect/UIVertex for src/Gradient.cs. Nothing is drawn: each graphic keeps the state the code and the
// host read (text, sprite, colour, fill, material).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        static Material defaultMaterial;

        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Material m_Material;

        public virtual Color color { get => m_Color; set => m_Color = value; }

        // Unity hands out the shared default UI material when none is set, never null.
        public virtual Material material
        {
            get => m_Material != null ? m_Material : defaultMaterial ??= new Material(Shader.Find("UI/Default"));
            set => m_Material = value;
        }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] Font m_Font;

        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public Font font { get => m_Font; set => m_Font = value; }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    // Unity 5.1's vertex effect base: a component beside a Graphic that rewrites its vertices (nothing is drawn,
    // so nothing asks it to).
    public abstract class BaseVertexEffect : UIBehaviour
    {
        public abstract void ModifyVertices(List<UIVertex> verts);
    }
}
