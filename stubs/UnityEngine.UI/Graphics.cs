// Stand-in for the Unity engine's UnityEngine.UI graphics: Graphic, MaskableGraphic, Image and Text. They keep their
// values (colour, sprite, text, ...) and nothing is drawn; SetNativeSize sizes the RectTransform from the sprite.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour {
        private Color graphicColor = Color.white;
        public virtual Color color { get { return graphicColor; } set { if (graphicColor == value) return; graphicColor = value; SetVerticesDirty(); } }
        public virtual Material material { get; set; }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        // Nothing is drawn, so marking the graphic for a redraw has nothing to do.
        public virtual void SetAllDirty() { SetVerticesDirty(); SetMaterialDirty(); }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic {
        public bool maskable { get; set; } = true;
    }

    public class Image : MaskableGraphic {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        [SerializeField] private Sprite imageSprite;   // serialized as in Unity, so a prefab's image shows a (blank) sprite
        private float amount = 1f;
        public Sprite sprite { get { return imageSprite; } set { if (imageSprite == value) return; imageSprite = value; SetAllDirty(); } }
        public Sprite overrideSprite { get; set; }
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public float fillAmount { get { return amount; } set { amount = Mathf.Clamp01(value); SetVerticesDirty(); } }

        /// <summary>Sizes the RectTransform to the shown sprite's pixel size (100 pixels per unit, as Unity's default canvas).</summary>
        public override void SetNativeSize() {
            Sprite shown = overrideSprite != null ? overrideSprite : sprite;
            if (shown == null || rectTransform == null) return;
            float scale = 100f / shown.pixelsPerUnit;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(shown.rect.width * scale, shown.rect.height * scale);
        }
    }

    public class Text : MaskableGraphic {
        private string value = "";
        public virtual string text { get { return value; } set { string v = value ?? ""; if (this.value == v) return; this.value = v; SetVerticesDirty(); } }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; }
    }
}
