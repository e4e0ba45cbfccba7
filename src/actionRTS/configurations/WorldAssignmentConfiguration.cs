/*
 * Asset holding the world-assignment URL, timeout and maximum retry count. These are exposed
 * through IWorldAssignmentConfiguration, and the setters write straight to the serialized fields.
 */
using com.elroria.network.worldassignment.config;
using UnityEngine;

namespace com.elroria.actionRTS.configurations {
	[CreateAssetMenu(fileName = "WorldAssignmentConfiguration", menuName = "ServerConfiguration", order = 998)]
	public class WorldAssignmentConfiguration : ScriptableObject, IWorldAssignmentConfiguration {
		[SerializeField] private string _url;
		[SerializeField] private float _timeout;
		[SerializeField] private uint _maxRetryCount;

		public string Url { get { return _url; } set { _url = value; } }
		public float Timeout { get { return _timeout; } set { _timeout = value; } }
		public uint MaxRetryCount { get { return _maxRetryCount; } set { _maxRetryCount = value; } }
	}
}
