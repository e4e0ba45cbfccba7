using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.utils
{
    /// <summary>
    /// The shape is a Height x Width grid of used tiles. It is stored in row-major order in a flat
    /// list, because Unity does not serialize 2D arrays.
    /// </summary>
    public class RockPieceConfig : MonoBehaviour, IComparable, ISerializationCallbackReceiver
    {
        public int Width;
        public int Height;

        // since Unity doesnt serialize 2d needs to serialize record be record
        [HideInInspector]
        [SerializeField]
        private List<Boolean> usedTilesSerializedData = new List<Boolean>();
        public Boolean[,] UsedTiles;

        private void OnValidate()
        {
            // Negative sizes are clamped to 0 so that the array allocation below cannot fail.
            if (Width < 0)
            {
                Width = 0;
            }
            if (Height < 0)
            {
                Height = 0;
            }

            if (UsedTiles == null)
            {
                UsedTiles = new Boolean[Height, Width];
            }
            else if (UsedTiles.GetLength(0) != Height || UsedTiles.GetLength(1) != Width)
            {
                UsedTiles = new Boolean[Height, Width];
            }
        }

        public void OnBeforeSerialize ()
        {
            // prevent bugging from old prefabs if inspector is open
            if (UsedTiles == null
                || UsedTiles.GetLength(0) != Height
                || UsedTiles.GetLength(1) != Width)
            {
                return;
            }

            usedTilesSerializedData.Clear();
            for (int i = 0; i < Height; ++i)
            {
                for (int j = 0; j < Width; ++j)
                {
                    usedTilesSerializedData.Add(UsedTiles[i, j]);
                }
            }
        }

        public void OnAfterDeserialize ()
        {
            // Rebuilt from the flat list. Example: with Width 3, entry 4 goes to [1, 1].
            UsedTiles = new Boolean[Height, Width];
            // A width of 0 leaves an empty grid and avoids division by zero below.
            if(Width == 0)
            {
                return;
            }

            for (int i = 0; i < usedTilesSerializedData.Count && i < Height * Width; ++i)
            {
                UsedTiles[i / Width, i % Width] = usedTilesSerializedData[i];
            }
        }

        // size factor is an utility variable to help while sorting the available rock piece prefabs
        public int CompareTo (object obj)
        {            
            RockPieceConfig other = obj as RockPieceConfig;

            // A non-RockPieceConfig argument compares as equal.
            if (other == null)
            {
                return 0;
            }

            // Sorts ascending by SizeFactor, so smaller pieces come first.
            return SizeFactor() - other.SizeFactor();
        }

        /// <summary>
        /// Calculates size factor to help while sorting available rock piece prefabs.
        /// By comparing size factors we can someway group and sort similar rock prefabs.
        /// Original purpose of this group/sort is that when we seek Rock piece we could stop
        /// search when pieces aren't big enough for the requested rock.
        /// </summary>
        private int SizeFactor ()
        {
            // (it doesnt matter is it changing by rotating)
            int rows = Math.Min(Width, Height);
            // Width and Height are swapped into min and max, so a piece and its 90-degree rotation
            // get the same factor.
            int cols = Math.Max(Width, Height);
            int tileCount = 0;
            for (int r = UsedTiles.GetLength(0) - 1; r > -1; --r)
            {
                for (int c = UsedTiles.GetLength(1) - 1; c > -1; --c)
                {
                    if (UsedTiles[r, c]) ++tileCount;
                }
            }

            // cols affects more then rows, means piece is getting larger and rows to take more precedence in any case
            // col of 1 always less than row of 2 no matter tile count so rows have to take precedence over
            return tileCount + cols * 100 + rows * 10000;
        }
    }
}
