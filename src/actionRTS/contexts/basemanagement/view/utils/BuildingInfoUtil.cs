using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.basemanagement.view.utils
{
    /// <summary>
    /// Helpers that decide how building stats are grouped and displayed.
    /// </summary>
    public static class BuildingInfoUtil
    {
        /// <summary>
        /// List of stats that are displayed as percentage.
        /// </summary>
        private static readonly HashSet<int> percentageStats = new HashSet<int>
        {
            101004002
        };

        /// <summary>
        /// Returns true if the buff represented by the given propertyId is a percentage buff.
        /// </summary>
        /// <param name="buffPropertyId">Property id of the buff</param>
        /// <returns>Boolean</returns>
        public static bool IsPercentageStat(int buffPropertyId)
        {
            // Only ids listed in percentageStats are shown as percentages; all others display as
            // plain values.
            return percentageStats.Contains(buffPropertyId);
        }

        /// <summary>
        /// Maps a given property id to display only the property which exists for all levels.
        /// </summary>
        /// <param name="propertyId"></param>
        /// <returns></returns>
        public static int GetStatId(int propertyId)
        {
            // Folds related property ids onto one shared id so a stat keeps the same identity
            // across building levels; for example 101002001 and 101001001 both map to 101000002.
            switch (propertyId)
            {
                case 101000001:
                    return 101000001;
                case 101000002:
                case 101002001:
                case 101002003:
                case 101001001:
                case 101003013:
                    return 101000002;
                case 101000003:
                case 101002002:
                case 101002004:
                case 101001002:
                    return 101000003;
                case 101000004:
                case 101000005:
                    return 101000004;
                case 101003001:
                    return 101003001;
                case 101003002:
                case 101003018:
                case 101004002:
                    return 101003002;
                case 101003027:
                    return 101003027;

                default:
                    // Ids not listed pass through unchanged.
                    return propertyId;
            }
        }
    }
}
