/*
 * Turns a show-me request, made of a condition type and a data value, into navigation actions
 * through IShowMeService. The actions are queued as one ShowMe step on the navigation handler, and
 * NavigationCheckSignal is dispatched. If no actions come back, only an error is logged.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.signals.vos;
using com.elroria.actionRTS.navigation.controller.services;
using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.navigation.model.param;
using com.elroria.actionRTS.navigation.signals;
using com.elroria.ggLog;
using strange.extensions.command.impl;
using LogMessageType = com.elroria.ggLog.LogMessageType;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class ShowMeCommand : Command
	{
		[Inject] public NavigationCheckSignal NavigationCheckSignal { get; set; }
		[Inject] public INavigationHandlerService NavigationService { get; set; }
		[Inject] public ShowMeVO Params { get; set; }
		[Inject] public IShowMeService ShowMeService { get; set; }


		#region implemented abstract members of Command

		public override void Execute()
		{
			List<NavigationActionModel> navigationActionModels = ShowMeService.GenerateNavigationActions(Params.ConditionType, Params.Data);
		    // A null list and an empty list are treated the same way, as a condition type with no
		    // show-me support.
		    if (navigationActionModels != null && navigationActionModels.Count > 0)
		    {
		        NavigationService.AddStep(NavigationActionSource.ShowMe, navigationActionModels, true);
		        // The check is dispatched only after AddStep, so the new step is already queued
		        // when the signal goes out.
		        NavigationCheckSignal.Dispatch();
		    }
		    else
		    {
		        GGLog.LogError("No showme functionality for condition type: "+ Params.ConditionType, LogMessageType.GameLogic);
		    }
		}

		#endregion
	}
}
