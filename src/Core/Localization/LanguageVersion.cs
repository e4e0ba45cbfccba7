using System;

namespace Core.Localization
{
	/// <summary>
	/// Version label of a language pack and when it was deployed (UTC).
	/// </summary>
	public class LanguageVersion
	{
		public LanguageVersion(string version, DateTime deployTime)
		{
			Version = version;
			DeployTime = deployTime;
		}

		public string Version { get; private set; }

		public DateTime DeployTime { get; private set; }

		public override string ToString()
		{
			return Version + " (" + DeployTime.ToString("u") + ")";
		}
	}
}
