/*
 * Registers and unregisters devices with a push backend. SetAuth takes an app key and secret, the
 * token calls take a token, and the APID calls take an APID plus a GCMRegistrationID. Alias and
 * tags go only with registration, and four events report success or failure of each direction.
 */
using System.Collections;

namespace Core.PushNotifications
{
	public interface IPushProvider
	{
		event OnTokenRegisteredEvent OnTokenRegistered;

		event OnTokenUnRegisteredEvent OnTokenUnRegistered;

		event OnTokenRegisterFailedEvent OnTokenRegisterFailed;

		event OnTokenUnRegisterFailedEvent OnTokenUnRegisterFailed;

		void SetAuth(string appKey, string appSecret);

		void RegisterDeviceToken(string alias, ArrayList tags, string token);

		void UnregisterDeviceToken(string token);

		void RegisterAPID(string alias, ArrayList tags, string APID, string GCMRegistrationID);

		void UnregisterAPID(string APID, string GCMRegistrationID);
	}
}
