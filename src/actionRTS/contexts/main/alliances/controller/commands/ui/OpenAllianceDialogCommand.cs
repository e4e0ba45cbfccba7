/*
 * Opens the alliance screen that fits the player's state. If the player is in an alliance, it
 * collects the alliance info and converts every stored chat message into a ChatMessageVO. It then
 * opens AllianceDialog with those, the player's permissions and the requested initial page.
 * Without an alliance, it opens AllianceJoinFoundDialog showing the founding cost. Both dialogs
 * are dispatched with DialogPriority.ForceForeground.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Request.Alliance;
using Gen.Com.Elroria.Rts.Commands.Response.Alliance;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.ui.vos;
using com.elroria.network;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.alliances.model;
using com.elroria.actionRTS.contexts.main.chats.view.vos;
using com.elroria.actionRTS.contexts.main.alliances.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.alliances.vos;

namespace com.elroria.actionRTS.contexts.main.alliances.controller.commands.ui
{
	public class OpenAllianceDialogCommand: Command
	{
		[Inject]
		public IAllianceChatService AllianceChatService {get;set;}

        [Inject]
        public IAllianceService AllianceService { get; set; }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        [Inject]
		public OpenAllianceDialogVO Params {get;set;}

        public override void Execute()
		{
			if(AllianceService.IsThereAnyAlliance() == true)
			{
				AllianceEntryVO info;
				// info is filled only through this out parameter before it goes into the dialog
				// properties.
				AllianceService.GetAllianceInformation(out info);

				var messages = AllianceChatService.GetMessages();
				var messageVos = new List<ChatMessageVO>();
				// Messages keep the order that GetMessages returns. An empty history yields an
				// empty list, not null.
				foreach (var item in messages)
					messageVos.Add(AllianceChatService.CreateChatMessage(item));

				OpenDialogSignal.Dispatch(
					new OpenDialogVO(new ScreenIdentifier("AllianceDialog", "Default"), new AllianceDialogPropertiesVO
					{
						AllianceInfo = info,
						ChatMessages = messageVos,
						Permissions = AllianceService.GetPlayerPermissions(),
						InitialPage = Params.InitialPage
					}), DialogPriority.ForceForeground
				);
			}
			else
			{
				// Params.InitialPage is used only in the alliance branch; the join or found dialog
				// gets just the founding cost.
				OpenDialogSignal.Dispatch(
					new OpenDialogVO(new ScreenIdentifier("AllianceJoinFoundDialog", "Default"), new JoinFoundAllianceDialogPropertiesVO
					{
						FoundCost = AllianceService.GetAllianceFoundingCost()
					}), DialogPriority.ForceForeground
				);
			}
		}
	}
}
