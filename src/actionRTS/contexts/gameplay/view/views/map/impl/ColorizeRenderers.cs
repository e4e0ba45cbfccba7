/*
 * Tints every shared material of a set of renderers and puts the colours back on reset or when the
 * component is destroyed. Start builds this instance's table of originals from a static table of
 * first-seen colours. ResetColors thus returns a material to the colour it had when any instance
 * first met it. Until Start has run, ResetColors does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
	public class ColorizeRenderers : MonoBehaviour 
	{
        [SerializeField]
        protected Renderer[] ColorizableRenderers;
        /// <summary>
        /// Null until Start, which ResetColors checks before restoring anything.
        /// </summary>
        private Dictionary<Material, Color> originalColors;
        private static readonly Dictionary<Material, Color> firstSeenColors = new Dictionary<Material, Color>();

        public void ResetColors()
        {
            if (this.originalColors == null)
            {
                return;
            }
            // Restores only materials recorded at Start; a material added to a renderer later is
            // left as it is.
            for (int i = 0; i < this.ColorizableRenderers.Length; i++)
            {
                Renderer renderer = this.ColorizableRenderers[i];
                if (renderer.sharedMaterials == null)
                {
                    continue;
                }

                foreach (Material mat in renderer.sharedMaterials)
                {
                    Color originalColor;
                    if (this.originalColors.TryGetValue(mat, out originalColor))
                    {
                        mat.color = originalColor;
                    }
                }
            }            
        }

        public void SetColor(Color color)
        {
            for (int i = 0; i < this.ColorizableRenderers.Length; i++)
            {
                Renderer renderer = this.ColorizableRenderers[i];
                if (renderer.sharedMaterials == null)
                {
                    continue;
                }

                foreach (Material mat in renderer.sharedMaterials)
                {
                    // Writes to the shared material asset, so every renderer using that material
                    // changes, including ones outside this component.
                    mat.color = color;
                }
            }
        }

        protected void OnDestroy()
        {
            // Undoes this instance's tint when the component goes away.
            ResetColors();
        }

        protected void Start()
        {
            this.originalColors = new Dictionary<Material, Color>();
            for (int i = 0; i < ColorizableRenderers.Length; i++)
            {
                Renderer renderer = ColorizableRenderers[i];
                if (renderer.sharedMaterials == null)
                {
                    continue;
                }
                foreach (Material mat in renderer.sharedMaterials)
                {
                    // If two renderers share a material, the value is simply written again;
                    // the colour first seen by any instance is kept, so another instance's tint
                    // is not taken as original.
                    Color firstColor;
                    if (!firstSeenColors.TryGetValue(mat, out firstColor))
                    {
                        firstColor = mat.color;
                        firstSeenColors[mat] = firstColor;
                    }
                    this.originalColors[mat] = firstColor;
                }
            }
        }
	}
}
