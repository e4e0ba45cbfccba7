/*
 * Describes one confirmation dialog button, set once by the constructor: its text, whether it is
 * red, and an optional click action that defaults to null.
 */
using System;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class ConfirmationButtonVO {
		public string Text {
			get;
			private set;
		}

		public bool IsRed {
			get;
			private set;
		}

		public Action OnClick {
			get;
			private set;
		}

		public ConfirmationButtonVO(string text, bool isRed = false, Action onClick = null) {
			Text = text;
			IsRed = isRed;
			OnClick = onClick;
		}
	}	
}
