/*
 * Opens the unit management dialog for the injected unit entity id. The dialog is filled with unit
 * info for both unit types and every item in the player's inventory, and is shown with
 * ForceForeground priority.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;
using strange.extensions.injector;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
	public class OpenUnitManagementDialogCommand : Command
	{
		#region Injection

		[Inject]
		public int UnitEntityId { get; set; }

		[Inject]
		public OpenDialogSignal OpenDialog { get; set; }

		[Inject]
		public IGameEntityService GameEntityService { get; set; }

		[Inject]
		public IStaticDataService StaticDataService { get; set; }

		[Inject]
		public IPlayerInventoryService PlayerInventoryService { get; set; }
		
		[Inject]
		public IFormulaService FormulaService { get; set; }
		
		#endregion

		public override void Execute()
		{
			var props = new UnitManagementDialogPropertiesVO();
			props.UnitEntityId = UnitEntityId;

			props.UnitInfoList = UnitUtils.GetUnitInfoList(GameEntityService, StaticDataService, FormulaService, UnitType.Both);
			props.PlayerInventoryItems = PlayerInventoryService.GetAllItemsFromPlayerInventory();
			// No consumable slot type is preselected when the dialog opens.
			props.SelectedSlotType = ConsumableSlotType.None;
			OpenDialog.Dispatch(new OpenDialogVO(new ScreenIdentifier(ScreenIdentifier.Dialog.UnitManagementDialog, "Default"), props), DialogPriority.ForceForeground);
		}
	}
}
