using System;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.model.map.utils
{
    /// <summary>
    /// Extent of a map or of a map object, in tiles.
    /// </summary>
    [Serializable]
    public class GridSize : ICloneable
    {
        [SerializeField]
        private int _rows;

        [SerializeField]
        private int _columns;

        public GridSize()
        {
        }

        public GridSize(int rows, int columns)
        {
            _rows = rows;
            _columns = columns;
        }

        public int Rows
        {
            get { return _rows; }
            set { _rows = value; }
        }

        public int Columns
        {
            get { return _columns; }
            set { _columns = value; }
        }

        /// <summary>
        /// True when the position lies on the grid.
        /// </summary>
        public bool Contains(GridIndex index)
        {
            return index.Row >= 0 && index.Column >= 0 && index.Row < _rows && index.Column < _columns;
        }

        public object Clone()
        {
            return new GridSize(_rows, _columns);
        }

        public override string ToString()
        {
            return _rows + "x" + _columns;
        }
    }
}
