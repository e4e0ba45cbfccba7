/*
 * Couples two step buttons, a slider and localized number labels to one integer value. The value
 * is kept inside a configured range and snapped to a multiple of a step size. Init must run first,
 * because every range, step and wrap property reads and writes the stored config. All changes go
 * through the Value setter into UpdateValue, which snaps and bounds the value, refreshes the
 * widgets and invokes the config's change callback. A flag raised between pointer down and pointer
 * up on the slider lets drags set the value without being pushed back onto the handle.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.localization.view.views;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class NumberPickerView : View
	{
		/// <summary>
		/// Indexes into DefaultButtonSprites: entries 0 and 1 are the minus and plus icons used
		/// when the buttons step by Interval, and entries 2 and 3 are the icons used when they jump
		/// to MinValue and MaxValue, so the list needs four entries unless the config supplies both
		/// sprites.
		/// </summary>
		private static readonly int DEFAULT_BUTTON_PLUS = 1;
		private static readonly int DEFAULT_BUTTON_MINUS = 0;
		private static readonly int DEFAULT_BUTTON_SKIP_MIN = 2;
		private static readonly int DEFAULT_BUTTON_SKIP_MAX = 3;

		[SerializeField]
		protected List<Sprite> DefaultButtonSprites;
		[SerializeField]
		protected Button PlusButton;
		[SerializeField]
		protected Button MinusButton;
		[SerializeField]
		protected Image PlusButtonIcon;
		[SerializeField]
		protected Image MinusButtonIcon;
		[SerializeField]
		protected NumberLocalizer CurrentValueView;
		[SerializeField]
		protected NumberLocalizer MinValueView;
		[SerializeField]
		protected NumberLocalizer MaxValueView;
		[SerializeField]
		protected Slider Slider;

	    /// <summary>
		/// use value setter to set it, so that its range is respected and the UI is updated accordingly
		/// </summary>
		private int _value;
		
		/// <summary>
		/// Holds the range, step, wrap and sprite settings; the public properties read and write it
		/// directly.
		/// </summary>
		private NumberPickerVO _config;
		/// <summary>
		/// True only between pointer down and pointer up on the slider; while it is false, slider
		/// value events are ignored.
		/// </summary>
		private bool _isSliderDragged;

		protected override void Awake()
		{
			base.Awake();

			PlusButton.onClick.AddListener(OnPlus);
			MinusButton.onClick.AddListener(OnMinus);
			
			// The slider object must carry an EventTrigger; the pointer down and up entries added
			// here bracket a drag.
			EventTrigger sliderEventTrigger = Slider.GetComponent<EventTrigger>();
			var pointerDownEntry = new EventTrigger.Entry();
			pointerDownEntry.eventID = EventTriggerType.PointerDown;
            pointerDownEntry.callback.AddListener((eventData)=> OnSliderDragStart());
			sliderEventTrigger.triggers.Add(pointerDownEntry);
            
			var pointerUpEntry = new EventTrigger.Entry();
			pointerUpEntry.eventID = EventTriggerType.PointerUp;
            pointerUpEntry.callback.AddListener((eventData)=> OnSliderDragEnd());
			sliderEventTrigger.triggers.Add(pointerUpEntry);

            // This also fires when UpdateView writes Slider.value, but OnSliderValueChanged
            // ignores it then because no drag is active, so no feedback loop arises.
            Slider.onValueChanged.AddListener(OnSliderValueChanged);
		}

		public void Init(NumberPickerVO vo)
		{
			// Set first because InitButtonSprites and the range properties read from it.
			_config = vo;
			InitButtonSprites();
			
			if (!string.IsNullOrEmpty(vo.ValueTextIdReplacement))
			{
				MinValueView.SetWrappingTextReplacement(vo.ValueTextIdReplacement);
				MaxValueView.SetWrappingTextReplacement(vo.ValueTextIdReplacement);
				CurrentValueView.SetWrappingTextReplacement(vo.ValueTextIdReplacement);
			}

			MinValueView.gameObject.SetActive(vo.ShowMinMaxValueText);
			MinValueView.WrappingText = vo.ValueTextId;
			MinValueView.Value = vo.MinValue;

			MaxValueView.gameObject.SetActive(vo.ShowMinMaxValueText);
			MaxValueView.WrappingText = vo.ValueTextId;
			MaxValueView.Value = vo.MaxValue;

			Slider.minValue = vo.MinValue;
			Slider.maxValue = vo.MaxValue;
			Slider.gameObject.SetActive(vo.ShowSlider);

			CurrentValueView.WrappingText = vo.ValueTextId;
			// The plain current value text is shown only when the slider is hidden.
			CurrentValueView.gameObject.SetActive(!vo.ShowSlider);
			
			Value = vo.InitialValue;
			// Needed because UpdateValue refreshes only on change; on a fresh view _value is 0, so
			// an initial value of 0 would otherwise leave the labels and buttons untouched.
			UpdateView();
		}

		private void InitButtonSprites()
		{
			if(_config.MinusButtonSprite != null)
			{
				MinusButtonIcon.sprite = _config.MinusButtonSprite;
			}
			else
			{
				MinusButtonIcon.sprite = IntervalButtons ? DefaultButtonSprites[DEFAULT_BUTTON_MINUS] : DefaultButtonSprites[DEFAULT_BUTTON_SKIP_MIN];
			}

			MinusButtonIcon.SetNativeSize();

			if(_config.PlusButtonSprite != null)
			{
				PlusButtonIcon.sprite = _config.PlusButtonSprite;
			}
			else
			{
				PlusButtonIcon.sprite = IntervalButtons ? DefaultButtonSprites[DEFAULT_BUTTON_PLUS] : DefaultButtonSprites[DEFAULT_BUTTON_SKIP_MAX];
			}
			
			PlusButtonIcon.SetNativeSize();
		}

		/// <summary>
		/// Snaps to the nearest multiple of Interval: with Interval 5, 13 gives step 3 and becomes
		/// 10, then 15 because 2 &lt; 3; 12 becomes 10.
		/// </summary>
		private void UpdateValue(int newValue)
		{
			//adjust value to interval
			var step = newValue % Interval;
			if (step != 0)
			{
				newValue -= step;
				// Exact halves stay down: with Interval 4, 6 becomes 4.
				if (Interval - step < step)
				{
					//we want a step up
					newValue += Interval;
				}
			}

			//adjust based on range and wrapps
			if (!WrapAround)
			{
				newValue = Mathf.Clamp(newValue, MinValue, MaxValue);
			}
			//wrapp around for min and max values of the intervall
			else if (newValue > MaxValue)
			{
				newValue = MinValue;
			}
			else if (newValue < MinValue)
			{
				newValue = MaxValue;
			}

			// Setting the current value again neither refreshes the view nor calls the callback.
			if (_value != newValue)
			{
				_value = newValue;
				UpdateView();

				if (_config.OnValueChanged != null)
				{
					_config.OnValueChanged(_value);
				}
			}
		}

		private void UpdateView()
		{
			CurrentValueView.Value = _value;
			// While dragging, the handle is left under the pointer rather than moved to the
			// snapped value; OnSliderDragEnd moves it afterwards.
			if (!_isSliderDragged)
			{
				Slider.value = _value;
			}
			// With wrapping both buttons stay enabled; otherwise each is disabled at its end of
			// the range.
			MinusButton.interactable = (WrapAround || _value > MinValue);
			PlusButton.interactable = (WrapAround || _value < MaxValue);
		}

		public int MaxValue
		{
			get { return _config.MaxValue; }
			set
			{
				_config.MaxValue = value;
				MaxValueView.Value = value;
				Slider.maxValue = value;
				// Lowering the maximum below the current value pulls the value down through the
				// normal snapping path.
				if (_value > value)
				{
					Value = value;
				}
			}
		}

		public int MinValue
		{
			get { return _config.MinValue; }
			set
			{
				_config.MinValue = value;
				MinValueView.Value = value;
				Slider.minValue = value;
				// Raising the minimum above the current value pushes the value up the same way.
				if (_value < value)
				{
					Value = value;
				}
			}
		}

		public int Interval
		{
			get { return _config.Interval; }
			set
			{
				_config.Interval = value;

				//interval changed: update the value to fit to the new interval
				UpdateValue(Value);
			}
		}

		public int Value
		{
			get { return _value; }
			set
			{
				UpdateValue(value);
			}
		}

		public bool WrapAround
		{
			get { return _config.WrapAround; }
			set { _config.WrapAround = value; }
		}

		public bool IntervalButtons
		{
			get { return _config.IntervalButtons; }
			set { _config.IntervalButtons = value; }
		}

		public Sprite MinusButtonSprite
		{
			get { return MinusButtonIcon.sprite; }
			set
			{
				_config.MinusButtonSprite = value;
				InitButtonSprites();
			}
		}

		public Sprite PlusButtonSprite
		{
			get { return PlusButtonIcon.sprite; }
			set
			{
				_config.PlusButtonSprite = value;
				InitButtonSprites();
			}
		}

		private void OnSliderDragStart()
		{
			_isSliderDragged = true;
			// The flag is raised before the value is read, so a press on the slider track takes
			// effect immediately.
			OnSliderValueChanged(Slider.value);
		}

		private void OnSliderDragEnd()
		{
			// The final value is applied while the flag is still set; UpdateView then snaps the
			// handle to it.
			OnSliderValueChanged(Slider.value);
			_isSliderDragged = false;

			UpdateView();
		}

		private void OnSliderValueChanged(float value)
		{
			if (_isSliderDragged)
			{
				// The slider's float is rounded to an int here, and UpdateValue then snaps it to
				// the interval.
				Value = Mathf.RoundToInt(value);
			}
		}

		private void OnPlus()
		{
			// Step mode moves by one interval; otherwise the button jumps straight to the range
			// end.
			if (IntervalButtons)
			{
				Value += Interval;
			}
			else
			{
				Value = MaxValue;
			}
		}

		private void OnMinus()
		{
			if (IntervalButtons)
			{
				Value -= Interval;
			}
			else
			{
				Value = MinValue;
			}
		}

		public delegate void ValueChangedDelegate(int value);
	}
}
