using System;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.model.map.utils
{
    /// <summary>
    /// A tile position on the battle grid (row, column). A value type: equal positions are equal
    /// keys, and copies never share state.
    /// </summary>
    [Serializable]
    public struct GridIndex : ICloneable, IEquatable<GridIndex>
    {
        [SerializeField]
        private int _row;

        [SerializeField]
        private int _column;

        public GridIndex(int row, int column)
        {
            _row = row;
            _column = column;
        }

        public int Row
        {
            get { return _row; }
            set { _row = value; }
        }

        public int Column
        {
            get { return _column; }
            set { _column = value; }
        }

        /// <summary>
        /// Straight-line distance between the centers of two tiles, in tiles.
        /// </summary>
        public static float Distance(GridIndex a, GridIndex b)
        {
            int dr = a._row - b._row;
            int dc = a._column - b._column;
            return (float)Math.Sqrt(dr * dr + dc * dc);
        }

        public object Clone()
        {
            return new GridIndex(_row, _column);
        }

        public bool Equals(GridIndex other)
        {
            return _row == other._row && _column == other._column;
        }

        public override bool Equals(object obj)
        {
            return obj is GridIndex && Equals((GridIndex)obj);
        }

        public override int GetHashCode()
        {
            return (_row * 397) ^ _column;
        }

        public static bool operator ==(GridIndex a, GridIndex b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(GridIndex a, GridIndex b)
        {
            return !a.Equals(b);
        }

        public static GridIndex operator +(GridIndex a, GridIndex b)
        {
            return new GridIndex(a._row + b._row, a._column + b._column);
        }

        public static GridIndex operator -(GridIndex a, GridIndex b)
        {
            return new GridIndex(a._row - b._row, a._column - b._column);
        }

        /// <summary>
        /// The position as a point on the map plane: x is the column, y the row.
        /// </summary>
        public static implicit operator Vector2(GridIndex index)
        {
            return new Vector2(index._column, index._row);
        }

        public override string ToString()
        {
            return "(" + _row + ", " + _column + ")";
        }
    }
}
