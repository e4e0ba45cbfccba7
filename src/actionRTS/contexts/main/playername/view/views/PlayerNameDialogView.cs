using System.Collections;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using System;

namespace com.elroria.actionRTS.contexts.main.playername.view.views
{
	/// <summary>
	/// Dialog view to change player name.
	/// </summary>
	public class PlayerNameDialogView : DialogScreenView
	{
		[Tooltip("Button to close the dialog and not set the player name.")]
		public Button ButtonCancel;

		[Tooltip("Button to try to set the player name.")]
		public Button ButtonSet;

		[Tooltip("Text field containing the error text of the last player name submission.")]
		public TextLocalizer ErrorText;

		[Tooltip("Input field to enter player name.")]
		public InputField InputField;

		/// <summary>
		/// Is dispatched when the user wants to set its player name.
		/// </summary>
		public event Action<string> SetPlayerName;


		public void Init()
		{
			// Listeners are added each time Init is called, so calling it twice would add them
			// twice.
			ButtonCancel.onClick.AddListener(OnCloseButtonClicked);
			ButtonSet.onClick.AddListener(OnSetButtonClicked);
			InputField.onValueChanged.AddListener(OnInputFieldValueChanged);
		}


		/// <summary>
		/// Shows the error in the view using the error code.
		/// </summary>
		/// <param name="errorTextId">Error code</param>
		public void SetError(string errorTextId)
		{
			// An empty or null id clears the error text. Only a real error takes focus back to the
			// input.
			ErrorText.Text = errorTextId;

			if (!string.IsNullOrEmpty(errorTextId))
			{
				InputField.ActivateInputField();

				StartCoroutine(MoveCaretToEnd());
			}
		}


		/// <summary>
		/// Waits for the end of a frame and then moves the caret position of the input field to the very end.
		/// </summary>
		/// <returns>IEnumerator</returns>
		private IEnumerator MoveCaretToEnd()
		{
			// ActivateInputField selects all the text during this frame. Moving the caret one
			// frame later stops that selection from replacing the caret position.
			yield return new WaitForEndOfFrame();

			InputField.MoveTextEnd(false);
		}


		private void OnInputFieldValueChanged(string newValue)
		{
			// Any edit clears the old error, because it no longer applies to the new text.
			ErrorText.Text = null;
		}


		private void OnSetButtonClicked()
		{
			OnSetPlayerName(InputField.text);
		}


		private void OnSetPlayerName(string playerName)
		{
			// The event is null while no mediator is listening; in that case a click does nothing.
			if (SetPlayerName != null)
			{
				SetPlayerName(playerName);
			}
		}
	}
}
