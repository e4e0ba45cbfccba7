/*
 * Holds a confirmation dialog's title, its description texts and its buttons. It also has settable
 * options for the close button and a hard currency cost.
 */
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.ui.vos;

using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class ConfirmationDialogPropertiesVO : IScreenPropertiesVO {
		public string Title {
			get;
			private set;
		}

		public IList<TextLocalizeVO> Descriptions {
			get;
			private set;
		}

		public List<ConfirmationButtonVO> Buttons {
			get;
			private set;
		}

		public bool ShowCloseButton {
			get;
			set;
		}

		public Action CloseButtonAction {
			get;
			set;
		}

		public bool ShowHardCurrencyCost {
			get;
			set;
		}

		public int HardCurrencyCost {
			get;
			set;
		}

		/// <summary>
		/// Wraps the single description id in a one-element list, so Descriptions is a list
		/// whichever constructor is used.
		/// </summary>
		public ConfirmationDialogPropertiesVO(string title, string description, List<ConfirmationButtonVO> buttons) {
			Title = title;
			Buttons = buttons;
			Descriptions = new List<TextLocalizeVO>() {
				new TextLocalizeVO() { TextId = description }
			};
		}

		/// <summary>
		/// Keeps the caller's description list as given, without copying it.
		/// </summary>
		public ConfirmationDialogPropertiesVO(string title, IList<TextLocalizeVO> descriptions, List<ConfirmationButtonVO> buttons) {
			Title = title;
			Buttons = buttons;
			Descriptions = descriptions;
		}

		/// <summary>
		/// Chains to the single-description constructor with one button whose text id is
		/// "generic_button_okay", which is not red and has no click action.
		/// </summary>
		public ConfirmationDialogPropertiesVO(string title, string description)
			: this(title, description, new List<ConfirmationButtonVO>() { new ConfirmationButtonVO("generic_button_okay") }) {
		}
	}	
}
