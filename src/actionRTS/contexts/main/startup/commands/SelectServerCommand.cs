/*
 * Chooses the game server to connect to and announces it through SelectServerResponseSignal.
 * Non-debug Live or PreClient builds query the world-assignment web service; other builds either
 * query it after clearing any cached assignment, when DebugWorldAssignment is set, or pick a
 * server from the local configuration list. The web path retains the command, listens once on
 * WebServiceResponseSignal and either refreshes a cached assignment or requests fresh instances.
 * OnWebServiceResponse prefers a stored assignment, then the first returned server, and on failure
 * dispatches an empty ServerInstanceVO before releasing.
 */
using System;
using com.elroria.network.model;
using com.elroria.network.worldassignment.signals;
using com.elroria.network.worldassignment.vos;
using strange.extensions.command.impl;
using UnityEngine;
using com.elroria.ggLog;
using com.elroria.environment.environments.enums;
using com.elroria.Tracking.signals;
using com.elroria.actionRTS.contexts.main.view.managers;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.environment.environments;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.contexts.main.model.localData;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class SelectServerCommand : Command
	{
		[Inject]
		public IServerConfigurationModel ServerConfiguration { get; set; }

		[Inject]
		public SelectServerResponseSignal SelectServerResponseSignal { get; set; }

		[Inject]
		public WebServiceResponseSignal WebServiceResponseSignal { get; set; }

		[Inject] public UpdateCachedServerInstanceSignal UpdateCachedServerInstanceSignal { get; set; }
		[Inject] public GetServerInstancesSignal GetServerInstancesSignal { get; set; }
		[Inject] public IUserPrefsService UserPrefsService { get; set; }
		[Inject] public IServerConfigurationModel ServerConfig { get; set; }
		[Inject] public IEnvironment Environment {get; set;}
		[Inject] public TrackClientFunnelSignal TrackClientFunnelSignal { private get; set; }

		[Inject] public IWorldAssignmentDAO WorldAssignmentDAO{ get; set; }

		public override void Execute()
		{
			// Debug builds never take this branch, whatever the environment type.
			if (!Debug.isDebugBuild && (Environment.Type == EnvironmentType.Live || Environment.Type == EnvironmentType.PreClient)) {
				GetServerFromWebService();
			} else if (ServerConfig.DebugWorldAssignment) {
				DebugWebService();
			} else {
				GetServerFromConfiguration ();
			}
		}

		private void DebugWebService()
		{
			WorldAssignmentLocalData worldAssignmentLocalData = WorldAssignmentDAO.GetWorldAssignment ();
			if (worldAssignmentLocalData != null) {
				// With the cached assignment removed, GetServerFromWebService requests fresh
				// server instances instead of refreshing the cached one.
				WorldAssignmentDAO.RemoveWorldAssignment ();
			}

			GetServerFromWebService();
		}

		private void GetServerFromWebService()
		{
			// The listener is added before either signal is dispatched, so a response raised
			// during that dispatch is still received.
			WebServiceResponseSignal.AddListener(OnWebServiceResponse);

			WorldAssignmentLocalData worldAssignmentLocalData = WorldAssignmentDAO.GetWorldAssignment ();
			if (worldAssignmentLocalData != null) {
				// With a stored assignment only a refresh is requested; OnWebServiceResponse reads
				// the stored record again afterwards.
				UpdateCachedServerInstanceSignal.Dispatch ();
			} else {
				TrackClientFunnelSignal.Dispatch ("REQUEST_WORLD_ASSIGNMENT_SERVICE_START");

				GetServerInstancesSignal.Dispatch ();
			}

			// Keeps the command alive until OnWebServiceResponse calls Release.
			Retain ();
		}

		private void OnWebServiceResponse(PELSALIAWebServiceResponseVO responseVo)
		{
			// The handler unsubscribes itself so it runs once per command, even if the signal
			// fires again.
			WebServiceResponseSignal.RemoveListener(OnWebServiceResponse);

			WorldAssignmentLocalData worldAssignmentLocalData = WorldAssignmentDAO.GetWorldAssignment ();
			// A stored assignment takes precedence over the response's server list and status,
			// even when the status is not Success.
			if (worldAssignmentLocalData != null) {
				SelectServerResponseSignal.Dispatch (new ServerInstanceVO () {
					Zone = worldAssignmentLocalData.ServerZone,
					ZoneId = worldAssignmentLocalData.ServerZoneId,
					Name = worldAssignmentLocalData.ServerName,
					Address = worldAssignmentLocalData.ServerAddress,
					Port = worldAssignmentLocalData.ServerPort,
					Instance = worldAssignmentLocalData.ServerInstance
				});
			} else if (responseVo.Status == WebServiceResponseStatus.Success)
			{
				// Only the first server is used, so a successful response must carry at least one
				// entry in ServerList.
				SelectServerResponseSignal.Dispatch(responseVo.ServerList[0]);

				TrackClientFunnelSignal.Dispatch ("REQUEST_WORLD_ASSIGNMENT_SERVICE_SUCCESS");
			}
			else
			{
				GGLog.LogWarning("World Assignment failed: " + responseVo.Status + "\n" + responseVo.ErrorText, LogMessageType.Network);

				// An empty ServerInstanceVO is still dispatched, so SelectServerResponseSignal
				// listeners are notified on failure too.
				SelectServerResponseSignal.Dispatch(new ServerInstanceVO());

				TrackClientFunnelSignal.Dispatch ("ERROR_WORLD_ASSIGNMENT_SERVICE");
			}

			Release ();
		}

		private void GetServerFromConfiguration()
		{
			int selectedServer = DebugManager.LAST_SELECTED_SERVER;
			// -1 means no server was picked in the debug manager; any other value is used as an
			// index into Configs.
			if (selectedServer != -1) {
				SelectServerResponseSignal.Dispatch (ServerConfiguration.Configs [selectedServer]);
			} else {
				SelectServerResponseSignal.Dispatch (ServerConfiguration.Configs[ServerConfiguration.CurrentServerConfig]);
			}
		}
	}
}
