/*
 * Fixed UI colors and two ratio thresholds for health bars and hard-currency cost buttons; Color
 * is a struct, so these are static readonly rather than const.
 */
using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.constants
{
    public static class ColorConstants
    {
        public static readonly Color HealthBarGoodColor = new Color(0.467f, 0.761f, 0.2f, 1f);     // #77C233
        public static readonly Color HealthBarOkColor = new Color(0.89f, 0.792f, 0.012f, 1f);     // #E3CA03
        public static readonly Color HealthBarBadColor = new Color(0.741f, 0f, 0.028f, 1f);       // #BD0007
        /// <summary>
        /// These float thresholds are static readonly too, so they are read at run time rather than
        /// copied into callers.
        /// </summary>
        public static readonly float HealthBarGoodThreshold = 0.7f;
        public static readonly float HealthBarBadThreshold = 0.3f;

        public static readonly Color CostButtonEnoughHardCurrencyColor = Color.white;   
        public static readonly Color CostButtonInsufficientHardCurrencyColor = new Color(0.839f, 0.275f, 0.243f, 1f);    // #D6463E
    }
}
