/*
 * Server selection asset holding a serialized list of server instances and an index.
 * CurrentServerInstance and DebugWorldAssignment are auto-properties without SerializeField, so
 * Unity does not save them; they exist only at runtime.
 */
using System.Collections.Generic;
using com.elroria.network.model;
using com.elroria.network.worldassignment.vos;
using UnityEngine;

namespace com.elroria.actionRTS.configurations {
	[CreateAssetMenu(fileName = "ServerConfiguration", menuName = "ServerConfiguration", order = 999)]
	public class ServerConfiguration : ScriptableObject, IServerConfigurationModel {
		[SerializeField] private int currentServerConfig;
		[SerializeField] private List<ServerInstanceVO> configs = new List<ServerInstanceVO>();

		public List<ServerInstanceVO> Configs { get { return configs; } set { configs = value; } }
		/// <summary>
		/// Not serialized. ToString reads its members, so it must be assigned before ToString is
		/// called.
		/// </summary>
		public ServerInstanceVO CurrentServerInstance { get; set; }
		public bool DebugWorldAssignment { get; set; }
		public int CurrentServerConfig { get { return currentServerConfig; } set { currentServerConfig = value; } }

		/// <summary>
		/// Names are returned in list order, so entry i names Configs[i]. An empty list gives an
		/// empty array.
		/// </summary>
		public string[] GetAvailableOptions() {
			var optionStrings = new string[Configs.Count];
			for (int i = 0; i < Configs.Count; i++) {
				optionStrings[i] = Configs[i].Name;
			}
			return optionStrings;
		}

		public override string ToString() {
			return "Server: " + CurrentServerInstance.Name +
				"\nAddress: " + CurrentServerInstance.Address +
				"\nInstance: " + CurrentServerInstance.Instance +
				"\nZone: " + CurrentServerInstance.Zone +
				"\nZoneId: " + CurrentServerInstance.ZoneId +
				"\nPort: " + CurrentServerInstance.Port;
		}
	}
}
