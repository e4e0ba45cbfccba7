using com.elroria.actionRTS.localization.vos;
using Core.Localization;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.localization.view.views
{
	/// <summary>
	/// Handle the progress of a number for a element in a view.
	/// </summary>
    public class NumberProgressLocalizer : View, ILocalizer
    {
        /// <summary>
        /// The text field.
        /// </summary>
        [SerializeField]
        private Text TextField;

        /// <summary>
        /// The value.
        /// </summary>
        [SerializeField]
        private double _value;

        /// <summary>
        /// The max value.
        /// </summary>
        [SerializeField]
        private double _maxValue;

        /// <summary>
        /// The max value text identifier.
        /// </summary>
        [SerializeField]
        private string MaxValueTextId = string.Empty;

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public double Value
        {
            get { return _value; }
            set {
                _value = value;
                UpdateText();
            }
        }

        /// <summary>
        /// Gets or sets the max value.
        /// </summary>
        /// <value>The max value.</value>
        public double MaxValue
        {
            get { return _maxValue; }
            set {
                _maxValue = value;
                UpdateText();
            }
        }

        /// <summary>
        /// Gets or sets the text object.
        /// </summary>
        /// <value>The text object.</value>
        public Text TextObject
        {
            get { return TextField; }
            set { TextField = value; }
        }

        public void LoadFromVO(ILocalizeVO vo)
        {
            NumberProgressLocalizeVO numberProgressVO = (NumberProgressLocalizeVO)vo;

            // Each setter refreshes on its own, so the text is drawn with an intermediate state
            // before the final UpdateText.
            Value = numberProgressVO.Value;
            MaxValue = numberProgressVO.MaxValue;
            MaxValueTextId = numberProgressVO.MaxValueTextId;
            UpdateText();
        }

        public ILocalizeVO GetAsVO()
        {
            return new NumberProgressLocalizeVO
            {
                Value = Value,
                MaxValue = MaxValue,
                MaxValueTextId = MaxValueTextId
            };
        }

        public void UpdateText()
        {
            if (!Localize.IsInitialized)
            {
                TextField.text = string.Empty;
                return;
            }

            // A value over the maximum also counts as complete. Without a max text it shows, for
            // example, "120/100"-style progress, rounded to whole numbers.
            if (_value >= MaxValue && !string.IsNullOrEmpty(MaxValueTextId))
            {
                TextField.text = Localize.Text(MaxValueTextId.ToLower());
            }
            else
            {
                TextField.text = Localize.Text("generic_number_progress", Localize.Number(_value, 0), Localize.Number(MaxValue, 0));
            }
        }

        protected void Reset()
        {
            TextField = GetComponent<Text>();
        }

        GameObject ILocalizer.gameObject
        {
            get { return gameObject; }
        }
    }
}
