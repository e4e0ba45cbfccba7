/*
 * Looks up an item's localized name, its name and description text ids, and its popover text, by
 * item id.
 */
using com.elroria.actionRTS.localization.vos;

namespace com.elroria.actionRTS.localization.controller.services
{
	public interface ILocalizationService
	{
		string GetDescriptionTextId (int itemId);
		string GetName (int itemId);
		string GetNameTextId (int itemId);
		TextLocalizeVO GetPopoverText (int itemId);
	}
}
