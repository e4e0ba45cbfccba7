/*
 * Maps a PropertyBarVO onto a slider fixed to the range 0 to 1 and two localized number texts; a
 * null VO leaves the view unchanged.
 */
using com.elroria.actionRTS.commons.ui.vos;
using Core.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// A bar with a value between a minimum and a maximum (resources, experience), with the value
    /// and the maximum as text.
    /// </summary>
    public class PropertyBarView : MonoBehaviour
    {
        public Slider Bar;
        public Text ValueText;
        public Text MaxValueText;

        public long Value { get; private set; }

        public void UpdateValue(PropertyBarVO property)
        {
            if (property == null)
            {
                return;
            }
            Value = property.Value;
            long range = property.MaxValue - property.MinValue;
            if (Bar != null)
            {
                Bar.minValue = 0f;
                Bar.maxValue = 1f;
                // The fill is the value's share of the range, cast to float first to avoid integer
                // division. Example: min 100, max 300, value 200 gives 100 / 200 = 0.5; values
                // outside the range clamp to 0 or 1, and an empty range (max not above min) shows
                // a full bar.
                Bar.value = range > 0 ? Mathf.Clamp01((float)(property.Value - property.MinValue) / range) : 1f;
            }
            if (ValueText != null)
            {
                ValueText.text = Localize.Number(property.Value);
            }
            if (MaxValueText != null)
            {
                MaxValueText.text = Localize.Number(property.MaxValue);
            }
        }
    }
}
