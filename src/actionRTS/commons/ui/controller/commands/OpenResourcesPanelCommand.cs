/*
 * Reads the player's level, hard currency, experience, steel and fuel from the services and opens
 * the resources panel on the HUD layer with that snapshot. GetProperties is protected so a
 * subclass can rebuild the same snapshot to refresh a panel that is already shown. Every value is
 * read from the services at the moment GetProperties is called.
 */
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
	public class OpenResourcesPanelCommand : Command
	{
		#region Injection

		[Inject]
		public OpenPanelSignal OpenPanelSignal { get; set; }

		[Inject]
		public IGameEntityService GameEntityService { get; set; }

		[Inject]
		public IResourcesService ResourcesService { get; set; }

		[Inject]
		public ResourcePanelVO ResourcePanelVO { get; set; }

		#endregion
		
		public override void Execute()
		{
			OpenPanelSignal.Dispatch(new OpenPanelVO(new ScreenIdentifier(ScreenIdentifier.Panel.ResourcesPanel, "Default"), GetProperties(), PanelLayerType.HUD));
		}

		protected ResourcesPanelPropertiesVO GetProperties()
		{
			// The XP bar takes both bounds from the service. The steel and fuel bars always start
			// at 0 and end at the service's maximum amount.
			var result = new ResourcesPanelPropertiesVO
			{
				PlayerLevel = GameEntityService.GetOwnPlayer().GetCurrentLevel(),
				HardCurrency =  ResourcesService.GetPlayerHardCurrencyAmount(),
				PlayerXp =  new PropertyBarVO{
					MinValue =  ResourcesService.GetPlayerMinExperiencePoints(),
					MaxValue =  ResourcesService.GetPlayerMaxExperiencePoints(),
					Value =  ResourcesService.GetPlayerExperiencePoints() },
				Steel = new PropertyBarVO
				{
					MinValue = 0,
					MaxValue = ResourcesService.GetPlayerMaxSteelAmount(),
					Value = ResourcesService.GetPlayerSteelAmount()
				},
				Fuel = new PropertyBarVO
				{
					MinValue = 0,
					MaxValue = ResourcesService.GetPlayerMaxFuelAmount(),
					Value = ResourcesService.GetPlayerFuelAmount()
				},
				HideFeedbackButton = ResourcePanelVO.HideFeedbackButton,
				HideHelpButton = ResourcePanelVO.HideHelpButton
			};

			return result;
		}
	}
}
