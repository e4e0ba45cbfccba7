namespace com.elroria.network.worldassignment.utils
{
	/// <summary>
	/// Builds service URLs by joining path parts with '/'.
	/// </summary>
	public class WorldAssignmentWebServiceURLComposer
	{
		private const string EndpointWorldAssignment = "worldAssignment";
		private const string EndpointZoneInformation = "zoneInfo";
		public string WebServiceBaseURL;

		public WorldAssignmentWebServiceURLComposer(string baseUrl)
		{
			WebServiceBaseURL = baseUrl;
		}

		public string GetZoneInfoURL(byte gameId, string gameVersion, string networkId, string zoneId)
		{
			// Example: gameId 3, version "1.2", network "n1", zone "z7" gives
			// "<base>/zoneInfo/3/1.2/n1/z7".
			string[] pathElementsZoneInfo =
			{
				WebServiceBaseURL,
				EndpointZoneInformation,
				gameId.ToString(),
				gameVersion,
				networkId,
				zoneId
			};
			return ComposeCompleteServiceURL(pathElementsZoneInfo);
		}

		public string GetWorldAssignmentByCountryCodeURL(byte gameId, string gameVersion, string networkId, string countryCode)
		{
			string[] pathElementsWorldAssignment =
			{
				WebServiceBaseURL,
				EndpointWorldAssignment,
				gameId.ToString(),
				gameVersion,
				networkId,
				countryCode
			};
			return ComposeCompleteServiceURL(pathElementsWorldAssignment);
		}

		public string GetWorldAssignmentByDeviceLanguageAndTimezoneURL(byte gameId, string gameVersion, string networkId, string deviceLanguageCode, string timezone)
		{
			string[] pathElementsWorldAssignment =
			{
				WebServiceBaseURL,
				EndpointWorldAssignment,
				gameId.ToString(),
				gameVersion,
				networkId,
				deviceLanguageCode,
				timezone
			};
			return ComposeCompleteServiceURL(pathElementsWorldAssignment);
		}

		/// <summary>
		/// Parts are not escaped, and a trailing '/' on the base would double the separator.
		/// </summary>
		private static string ComposeCompleteServiceURL(params string[] pathElements)
		{
			return string.Join("/", pathElements);
		}
	}
}
