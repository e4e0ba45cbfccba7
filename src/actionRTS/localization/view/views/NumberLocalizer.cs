using System.Collections;
using com.elroria.actionRTS.localization.vos;
using Core.Localization;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;


namespace com.elroria.actionRTS.localization.view.views
{
    /// <summary>
    /// Handle the logic for number and formatting in the view.
    /// </summary>
    public class NumberLocalizer : View, ILocalizer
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
        private double value;

        /// <summary>
        /// The decimal precision.
        /// </summary>
        [SerializeField]
        private int decimalPrecision;

        /// <summary>
        /// The use kilo abbreviation.
        /// </summary>
        [SerializeField]
        private bool UseKiloAbbreviation;

        /// <summary>
        /// Force displays of positive sign.
        /// </summary>
        [SerializeField]
        private bool ForceDisplayOfPositiveSign;

        /// <summary>
        /// The hashtable.
        /// </summary>
        private Hashtable hashtable;

        /// <summary>
        /// The wrapping text.
        /// </summary>
        [SerializeField]
        private string WrappingTextId = string.Empty;

        /// <summary>
        /// The wrapping text replacement.
        /// </summary>
        [SerializeField]
        private string WrappingTextReplacement = "{0}";

        /// <summary>
        /// The zero value text.
        /// </summary>
        [Tooltip("If specified, this text will display instead of 0")]
        [SerializeField]
        private string ZeroValueTextId = string.Empty;

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public double Value
        {
            get { return value; }
            set 
            { 
                this.value = value;
                UpdateText();
            }
        }

        /// <summary>
        /// Gets or sets the decimal precision.
        /// </summary>
        /// <value>The decimal precision.</value>
        public int DecimalPrecision
        {
            get { return decimalPrecision; }
            set { decimalPrecision = value; }
        }

        /// <summary>
        /// Gets or sets the wrapping text.
        /// </summary>
        /// <value>The wrapping text.</value>
        public string WrappingText
        {
            get { return WrappingTextId; }
            set { WrappingTextId = value; }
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

        /// <summary>
        /// Sets the wrapping text replacement.
        /// </summary>
        /// <param name="replacement">Replacement.</param>

        public void SetWrappingTextReplacement(string replacement)
        {
            WrappingTextReplacement = replacement;
            // The hashtable is replaced with one holding only the new token, so an entry under the
            // old token is dropped. The 0 placeholder is overwritten on the next UpdateText.
            hashtable = new Hashtable
            {
                { WrappingTextReplacement, 0 }
            };
        }

        /// <summary>
        /// Updates the text.
        /// </summary>
        public void UpdateText()
        {
            string localizedString = string.Empty;

            if (Localize.IsInitialized)
            {
                string localizedValue = LocalizeWithAbbreviations();
                // The sign is added before the zero check. A zero value never gets "+", and the
                // zero text replaces the number entirely.
                if (ForceDisplayOfPositiveSign && value > 0)
                {
                    localizedValue = "+" + localizedValue;
                }

                if (value == 0 && !string.IsNullOrEmpty(ZeroValueTextId))
                {
                    localizedValue = Localize.Text(ZeroValueTextId.ToLower());
                }

                if (!string.IsNullOrEmpty(WrappingTextId))
                {
                    // The table is created once and reused, so only the WrappingTextReplacement
                    // key changes between updates.
                    if (hashtable == null)
                    {
                        hashtable = new Hashtable
                        {
                            { WrappingTextReplacement, localizedValue }
                        };
                    }
                    else
                    {
                        hashtable[WrappingTextReplacement] = localizedValue;
                    }

                    localizedString = Localize.Text(WrappingTextId.ToLower(), hashtable);
                }
                else
                {
                    localizedString = localizedValue;
                }
            }

            TextField.text = localizedString;
        }

        private string LocalizeWithAbbreviations()
        {
            // The threshold is one million, not one thousand. For example, 2,500,000 shows as
            // "2500" with the kilo text and 3,000,000,000 as "3000" with the mega text.
            // decimalPrecision is ignored in both cases.
            if (UseKiloAbbreviation && value >= 1000000)
            {
                if (value >= 1000000000)
                {
                    return Localize.Text("generic_abbreviation_mega", Localize.Number(value / 1000000, 0));
                }

                return Localize.Text("generic_abbreviation_kilo", Localize.Number(value / 1000, 0));
            }
            return Localize.Number(value, decimalPrecision);
        }

        public void LoadFromVO(ILocalizeVO vo)
        {
            NumberLocalizeVO numberVO = (NumberLocalizeVO)vo;

            // The Value setter already calls UpdateText once with the previous wrapping and zero
            // ids, before the last line refreshes it with the new ones.
            Value = numberVO.Value;
            WrappingTextId = numberVO.WrappingTextId;
            ZeroValueTextId = numberVO.ZeroTextId;
            UpdateText();
        }

        public ILocalizeVO GetAsVO()
        {
            return new NumberLocalizeVO
            {
                Value = Value,
                WrappingTextId = WrappingTextId,
                ZeroTextId = ZeroValueTextId
            };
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
