using System;
using com.elroria.actionRTS.localization.vos;
using Core.Localization;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.localization.view.views
{
    /// <summary>
    /// Logic for date and formatting inside the view.
    /// </summary>
    public class DateLocalizer : View, ILocalizer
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
        /// Gets or sets the number in seconds.
        /// </summary>
        /// <value>The number in seconds.</value>
        public double Time
        {
            get { return TimeInSeconds; }
            set
            {
                TimeInSeconds = value;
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

            // The stored value is read as seconds since 1970-01-01, matching SetTime.
            TextField.text = Localize.DateTime(TimeInSeconds);
        }

        public void LoadFromVO(ILocalizeVO vo)
        {
            // A cast and not an as-check, so passing any VO other than NumberLocalizeVO throws
            // InvalidCastException.
            TimeInSeconds = ((NumberLocalizeVO)vo).Value;
            UpdateText();
        }

        public ILocalizeVO GetAsVO()
        {
            return new NumberLocalizeVO
            {
                Value = TimeInSeconds,
            };
        }

        /// <summary>
        /// Sets the time in the text object.
        /// </summary>
        /// <param name="dateTime">Date time.</param>
        public void SetTime(DateTime dateTime)
        {
            // The DateTime Kind is ignored, so the seconds are counted from the clock value as
            // given. A 1970-01-02 00:00 value gives 86400.
            DateTime zeroDateTime = new DateTime(1970, 1, 1);
            TimeSpan span = dateTime.Subtract(zeroDateTime);
            TimeInSeconds = span.TotalSeconds;
            UpdateText();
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
