/*
 * Settings passed to a number picker view: value range, step, wrap and display options, button
 * sprites and a value-changed callback typed by NumberPickerView.
 */
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.localization.vos;
using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.vos
{
    public class NumberPickerVO
    {
        public NumberPickerVO()
        {
            // Defaults start at 1 with a step of 1; MaxValue is not set here, so it stays 0, below
            // MinValue, until the caller assigns it.
            InitialValue = 1;
            MinValue = 1;
            Interval = 1;
            WrapAround = false;
            IntervalButtons = false;
            ShowMinMaxValueText = false;
            ShowSlider = false;
            ValueTextId = string.Empty;
            MinusButtonSprite = null;
            PlusButtonSprite = null;
        }

        public int InitialValue { get; set; }

        public int MaxValue { get; set; }

        public int MinValue { get; set; }

        public int Interval { get; set; }

        public bool WrapAround { get; set; }

        // Determines whether we create Buttons for the applicable intervals between MinV and MaxV
        public bool IntervalButtons { get; set; }

        public bool ShowMinMaxValueText { get; set; }

        public string ValueTextId { get; set; }

        /// <summary>
        /// The constructor does not set this, so it stays null unless assigned, unlike ValueTextId,
        /// which starts as an empty string.
        /// </summary>
        public string ValueTextIdReplacement { get; set; }

        public bool ShowSlider { get; set; }

        public Sprite MinusButtonSprite { get; set; }

        public Sprite PlusButtonSprite { get; set; }

        public NumberPickerView.ValueChangedDelegate OnValueChanged { get; set; }
    }
}
