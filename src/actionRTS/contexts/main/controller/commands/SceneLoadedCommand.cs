/*
 * Completes a scene change started by LoadSceneCommand. It promotes the pending target to the
 * active scene, clears the pending state, and dispatches TrackViewChangeSignal(false).
 */
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.Tracking.config;
using com.elroria.Tracking.models;
using com.elroria.Tracking.signals;
using strange.extensions.command.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class SceneLoadedCommand : Command
	{
		[Inject] public ISceneModel SceneModel { get; set; }
		[Inject] public TrackViewChangeSignal TrackViewChangeSignal { get; set; }

		public override void Execute()
		{
			// ActiveScene must be copied before SceneToLoad is reset to None on the next line, or
			// the active scene would become None.
			SceneModel.ActiveScene = this.SceneModel.SceneToLoad;
			SceneModel.SceneToLoad = SceneEnum.None;
			// Clearing this flag lets LoadSceneCommand accept the next request again.
			SceneModel.IsLoading = false;
			
		    TrackViewChangeSignal.Dispatch(false);
		}
	}
}
