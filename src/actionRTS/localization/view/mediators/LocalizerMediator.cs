using com.elroria.actionRTS.localization.view.views;
using strange.extensions.mediation.impl;

namespace com.elroria.actionRTS.localization.view.mediators
{
	/// <summary>
	/// Handle the localization in the game.
	/// </summary>
	public class LocalizerMediator : Mediator
	{
		/// <summary>
		/// Gets or sets the view.
		/// </summary>
		/// <value>The view.</value>
		[Inject]
		public ILocalizer View { get; set; }

		/// <summary>
		/// Raises the register event.
		/// </summary>
		override public void OnRegister()
		{
			// Filling the text on registration covers views created after localization was already
			// set up.
			base.OnRegister();
			View.UpdateText();
		}
	}
}
