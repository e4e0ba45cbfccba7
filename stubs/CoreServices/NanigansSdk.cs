// Stand-in for the Nanigans ad-attribution SDK (native plugin that reports installs, visits and
// purchases to the ad network). Nothing leaves the process: events are kept in Sent (and echoed
// to the log in debug mode).
using System.Collections.Generic;
using UnityEngine;

namespace Core.Nanigans
{
	public class NanigansSdk
	{
		public class SentEvent
		{
			public string UserId;
			public string Type;
			public string Name;
			public Dictionary<string, string> Parameters;
		}

		public readonly List<SentEvent> Sent = new List<SentEvent>();

		public int AppId { get; private set; }
		public string FacebookAppId { get; private set; }
		public string UserId { get; private set; }
		public bool Debug { get; private set; }
		public bool Running { get; private set; }

		public void SetDebug(bool debug) { Debug = debug; }

		public void Init(int appId, string facebookAppId)
		{
			AppId = appId;
			FacebookAppId = facebookAppId;
			Running = true;
		}

		public void SetUserId(string userId) { UserId = userId; }

		public void TrackEvent(string type, string name, Dictionary<string, string> parameters)
		{
			if (!Running)
				return;
			Sent.Add(new SentEvent { UserId = UserId, Type = type, Name = name, Parameters = parameters });
			if (Debug)
				UnityEngine.Debug.Log("[Nanigans] " + type + "/" + name + " user " + UserId);
		}

		public void Shutdown() { Running = false; }
	}
}
