/*
 * Disposable tracking-service contract: debug and tracking switches, Init and Destroy, a user id,
 * and track calls for app launch, login, registration, add-to-cart and purchase.
 */
using System;

namespace Core.Nanigans
{
	public interface INanigansService : IDisposable
	{
		void SetDebug(bool debug);

		void Init();

		void SetUserId(string userId);

		void SetTrackingEnabled(bool enabled);

		bool IsTrackingEnabled();

		void Destroy();

		void TrackAppLaunch(string deepLink = "");

		void TrackUserLogin(string userId);

		void TrackUserRegistration(string userId);

		void TrackAddToCart(float value, string sku, double quantity);

		void TrackPurchase(float value, string sku, double quantity);
	}
}
