/*
 * A dialog whose confirm button forwards taps to the callback given to InitCallbacks; with no
 * button assigned, the callback is never attached.
 */
using com.elroria.actionRTS.ui.view.views;
using com.elroria.actionRTS.localization.view.views;

using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class SaveGameRestoredDialogView : DialogScreenView 
	{
		[SerializeField]
		protected TextLocalizer titleText;
		[SerializeField]
		protected Button ButtonRestoreOk;

		public void InitCallbacks (UnityAction onRestoreOkTapped)
		{
			if (this.ButtonRestoreOk != null)
			{
				this.ButtonRestoreOk.onClick.AddListener (onRestoreOkTapped);
			}
		}
	}
}
