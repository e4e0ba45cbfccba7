using com.elroria.network.model;

namespace com.elroria.network.worldassignment.utils
{
	/// <summary>
	/// Builds service URLs by joining path parts with '/'. The base URL is the configured one
	/// unless the GAME_WORLD_ASSIGNMENT_URL setting (ServerAddressSettings) replaces it.
	/// </summary>
	public class WorldAssignmentWebServiceURLComposer
	{
		private const string EndpointWorldAssignment = "worldAssignment";
		private const string EndpointZoneInformation = "zoneInfo";
		public string WebServiceBaseURL;

		public WorldAssignmentWebServiceURLComposer(string baseUrl)
		{
			WebServiceBaseURL = ServerAddressSettings.WorldAssignmentUrl(baseUrl);
		}

		/// <param name="networkId">The game's id in the service (the first path part).</param>
		/// <param name="buildVersion">The client's build version.</param>
		/// <param name="userId">The environment's network id.</param>
		/// <param name="userServerId">The zone id asked about.</param>
		public string GetZoneInfoURL(byte networkId, string buildVersion, string userId, string userServerId)
		{
			// Example: 3, version "1.2", user "n1", zone "z7" gives
			// "<base>/zoneInfo/3/1.2/n1/z7".
			string[] pathElementsZoneInfo =
			{
				WebServiceBaseURL,
				EndpointZoneInformation,
				networkId.ToString(),
				buildVersion,
				userId,
				userServerId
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
