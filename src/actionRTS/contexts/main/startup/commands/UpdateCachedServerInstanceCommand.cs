/*
 * Web-service request command that refreshes the locally stored world assignment. GetEndPointURL
 * builds a zone-info URL from the build version, the environment's network ID and the stored zone
 * ID, which is 0 when no record exists. On success OnResponseSuccessHook finds the first returned
 * server whose ZoneId matches that stored zone and saves it as a fresh assignment record.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.dao;
using com.elroria.network.worldassignment.controller.commands;
using com.elroria.network.worldassignment.vos;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class UpdateCachedServerInstanceCommand : AWebserviceRequestCommand
	{
		[Inject]
		public IWorldAssignmentDAO WorldAssignmentDAO { protected get; set; }

		public override string GetEndPointURL()
		{
			int userServerId = 0;
			WorldAssignmentLocalData worldAssignmentLocalData = WorldAssignmentDAO.GetWorldAssignment();
			if (worldAssignmentLocalData != null)
			{
				userServerId = worldAssignmentLocalData.ServerZoneId;
			}

			string url = urlComposer.GetZoneInfoURL(
				networkId:29, 
				buildVersion:BuildVersion, 
				userId:Environment.NetworkId.ToString(),
				userServerId: userServerId.ToString()
			);

			return url;
		}

		protected override void OnResponseSuccessHook(List<ServerInstanceVO> serverList)
		{
			int userZoneId = 0;
			WorldAssignmentLocalData worldAssignmentLocalData = WorldAssignmentDAO.GetWorldAssignment();
			if (worldAssignmentLocalData != null)
			{
				userZoneId = worldAssignmentLocalData.ServerZoneId;
			}

			foreach (var serverInstanceVo in serverList) {
				// If no server matches, nothing is saved and any existing record stays as it was;
				// with no stored record the value it must match is 0.
				if (serverInstanceVo.ZoneId == userZoneId) {
					WorldAssignmentLocalData waLocalData = new WorldAssignmentLocalData();
					// Every record saved here carries Id 1, built fresh from the matched server's
					// fields.
					waLocalData.Id = 1;
					waLocalData.ServerName = serverInstanceVo.Name;
					waLocalData.ServerAddress = serverInstanceVo.Address;
					waLocalData.ServerInstance = serverInstanceVo.Instance;
					waLocalData.ServerZone = serverInstanceVo.Zone;
					waLocalData.ServerZoneId = serverInstanceVo.ZoneId;
					waLocalData.ServerPort = serverInstanceVo.Port;

					WorldAssignmentDAO.SaveWorldAssignment(waLocalData);

					// Stops after the first match, so later servers with the same ZoneId are
					// ignored.
					break;
				}
			}
		}
	}
}
