using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.extensions
{
    /// <summary>List helpers for the spline code.</summary>
    public static class CSList
    {
        /// <summary>A new list holding a clone of every element, so sorting or changing it leaves the source alone.</summary>
        public static List<T> Clone<T>(List<T> source) where T : ICloneable
        {
            List<T> copy = new List<T>(source.Count);
            foreach (T item in source)
            {
                copy.Add((T)item.Clone());
            }
            return copy;
        }
    }
}
