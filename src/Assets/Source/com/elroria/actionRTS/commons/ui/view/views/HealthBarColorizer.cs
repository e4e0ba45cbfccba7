/*
 * Recolors a slider's fill image by health thresholds. Awake finds the Image on the slider's fill
 * rect, applies the color once for the current value, and then subscribes to value changes so that
 * every later change re-runs the threshold check.
 */
using com.elroria.actionRTS.commons.ui.constants;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.com.elroria.actionRTS.commons.ui.view.views
{
    public class HealthBarColorizer : MonoBehaviour
    {
        [SerializeField]
        protected Slider slider;

        private Image sliderFill;

        protected void Awake()
        {
            if (slider != null)
            {
                sliderFill = slider.fillRect != null ? slider.fillRect.GetComponent<Image>() : null;

                if (sliderFill != null)
                {
                    OnSliderValueChanged(slider.value);
                    slider.onValueChanged.AddListener(OnSliderValueChanged);
                }
            }
        }

        protected void OnSliderValueChanged(float value)
        {
            UpdateFillColor();
        }

        public void UpdateFillColor()
        {
            // Thresholds are compared against normalizedValue, the 0..1 fraction of the slider's
            // range. A value exactly on a threshold takes the better color.
            if (slider.normalizedValue >= ColorConstants.HealthBarGoodThreshold)
            {
                sliderFill.color = ColorConstants.HealthBarGoodColor;
            }
            else if (slider.normalizedValue >= ColorConstants.HealthBarBadThreshold)
            {
                sliderFill.color = ColorConstants.HealthBarOkColor;
            }
            else
            {
                sliderFill.color = ColorConstants.HealthBarBadColor;
            }
        }
    }
}
