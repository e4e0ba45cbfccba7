/*
 * Fetches the current defense layout from the defense service and sends it, wrapped in a
 * CurrentDefenseLayoutVO, on the confirm signal. If the service has no layout, it dispatches a
 * scene load to the Reset scene instead and sends no confirmation.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.signals;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.defense.commands.logic
{
	public class GetCurrentDefenseLayoutCommand : Command
	{
		[Inject]
		public IDefenseService DefenseService { get; set; }

		[Inject]
		public GetCurrentDefenseLayoutConfirmSignal ConfirmSignal { get; set; }

		[Inject]
		public LoadSceneSignal LoadSceneSignal { get; set; }

		public override void Execute ()
		{
			IMapModel layoutModel = DefenseService.GetCurrentLayout ();
			if (layoutModel == null)
			{
				// Returning right after the reset keeps the confirm signal from firing with a null
				// map model.
				LoadSceneSignal.Dispatch (SceneEnum.Reset, new Dictionary<string, object > (), false);
				return;
			}

			ConfirmSignal.Dispatch (new CurrentDefenseLayoutVO () {
				MapModel = layoutModel
			});
		}
	}
}
