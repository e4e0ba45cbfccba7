/*
 * Tints a fixed set of material assets and records each one's untinted colour in one static table
 * shared by all instances. A single static ResetColors call therefore restores every material any
 * instance touched.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
	public class ColorizeMaterials : MonoBehaviour
	{
        [SerializeField]
        protected Material[] ColorizableMaterials;

        /// <summary>
        /// Keyed by material; the first colour recorded wins, so later tints are never taken as
        /// originals.
        /// </summary>
        private static readonly Dictionary<Material, Color> OriginalColors = new Dictionary<Material, Color>();

        public static void ResetColors()
        {
            foreach (KeyValuePair<Material, Color> pair in OriginalColors)
            {
                Material mat = pair.Key;
                if (mat != null)
                {
                    mat.color = pair.Value;
                }
            }
            // Clearing lets the next Start or SetColor record fresh originals.
            OriginalColors.Clear();
        }

        public void SetColor(Color color)
        {
            // Records the colour before tinting for materials not seen since the last reset, so
            // tinting works even before Start.
            for (int i = 0; i < this.ColorizableMaterials.Length; i++)
            {
                Material mat = this.ColorizableMaterials[i];

                if (!OriginalColors.ContainsKey(mat))
                {
                    OriginalColors[mat] = mat.color;
                }
                mat.color = color;
            }
        }

        protected void Start()
        {
            // Start only records colours and never changes them.
            for (int i = 0; i < this.ColorizableMaterials.Length; i++)
            {
                Material mat = this.ColorizableMaterials[i];
                if (!OriginalColors.ContainsKey(mat))
                {
                    OriginalColors[mat] = mat.color;
                }
            }
        }
    }
}
