using System;
using System.Collections;
using com.elroria.actionRTS.localization.config;
using com.elroria.actionRTS.localization.vos;
using Core.Localization;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;


namespace com.elroria.actionRTS.localization.view.views
{
    /// <summary>
    /// Handle the logic for date and formatting in the view.
    /// </summary>
    public class DurationLocalizer : View, ILocalizer
    {
        /// <summary>
        /// The text field.
        /// </summary>
        [SerializeField]
        private Text TextField;

        /// <summary>
        /// The number in seconds.
        /// </summary>
        [SerializeField]
        private double TimeInSeconds;

        /// <summary>
        /// The zero value text.
        /// </summary>
        [SerializeField]
        private string ZeroValueTextId = string.Empty;

        /// <summary>
        /// The wrapping text.
        /// </summary>
        [SerializeField]
        private string WrappingTextId = string.Empty;

        /// <summary>
        /// Gets or sets the number in seconds.
        /// </summary>
        /// <value>The number in seconds.</value>
        public double Time
        {
            get { return TimeInSeconds; }
            set { 
                TimeInSeconds = value;
                UpdateText();
            }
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
        /// Updates the text.
        /// </summary>
        public void UpdateText()
        {
            if (!Localize.IsInitialized)
            {
                TextField.text = string.Empty;
                return;
            }

            // Negative durations also count as zero. Without a zero text id they go to
            // Localize.Duration unchanged.
            if (TimeInSeconds <= 0.0 && !string.IsNullOrEmpty(ZeroValueTextId))
            {
                TextField.text = Localize.Text(ZeroValueTextId.ToLower());
                return;
            }

            if (WrappingTextId != string.Empty)
            {
                // The wrapper text receives the formatted duration through the {TIME} token only.
                TextField.text = Localize.Text(WrappingTextId.ToLower(), new Hashtable
                {
                    { TextReplacementConstants.Time, Localize.Duration(TimeInSeconds) }
                });
            }
            else
            {
                TextField.text = Localize.Duration(TimeInSeconds);
            }
        }

        public void LoadFromVO(ILocalizeVO vo)
        {
            NumberLocalizeVO durationVO = (NumberLocalizeVO)vo;
            
            TimeInSeconds = durationVO.Value;
            // The wrapping text id is not carried by the VO, so the serialized one is kept, and
            // GetAsVO does not return it either.
            ZeroValueTextId = durationVO.ZeroTextId;
            UpdateText();
        }

        public ILocalizeVO GetAsVO()
        {
            return new NumberLocalizeVO
            {
                Value = TimeInSeconds,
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
