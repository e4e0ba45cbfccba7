using System;

namespace com.elroria.actionRTS.utils.helpers
{
    /// <summary>
    /// Helpers for [Flags] enums.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// True when every bit of option is set in value (an empty option counts as set).
        /// </summary>
        public static bool IsOptionSet<T>(this T value, T option) where T : struct, Enum
        {
            long bits = Convert.ToInt64(value);
            long optionBits = Convert.ToInt64(option);
            return (bits & optionBits) == optionBits;
        }
    }
}
