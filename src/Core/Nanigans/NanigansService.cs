/*
 * Events are forwarded to the SDK only after Init succeeds and a user id is set. Init, SetUserId
 * and every Track call end in Flush, so events leave in the order they were tracked. Tracking
 * consent and the install flag are stored in PlayerPrefs. Destroy shuts the SDK down and empties
 * the queue, so Init must run again before anything is sent.
 */
using System.Collections.Generic;
using System.Globalization;
using Core.Logging;
using UnityEngine;

namespace Core.Nanigans
{
	/// <summary>
	/// Ad-attribution events for the Nanigans SDK. Events tracked before Init (or before the
	/// user id is known) wait in a queue; with tracking disabled (a choice kept across runs) or
	/// without an app id nothing is sent. The first app launch ever is reported as an install.
	/// </summary>
	public class NanigansService : INanigansService
	{
		private const string TrackingEnabledKey = "core.nanigans.trackingEnabled";
		private const string InstalledKey = "core.nanigans.installed";

		private static readonly ICoreLogger Logger = CoreLoggerFactory.GetLogger<NanigansService>();

		private class PendingEvent
		{
			public string Type;
			public string Name;
			public Dictionary<string, string> Parameters;
		}

		private readonly NanigansSdk sdk;
		private readonly Queue<PendingEvent> pending = new Queue<PendingEvent>();
		private bool initialized;
		private string userId;

		public NanigansService(NanigansSdk sdk)
		{
			this.sdk = sdk;
		}

		public void SetDebug(bool debug)
		{
			sdk.SetDebug(debug);
		}

		public void Init()
		{
			CoreNanigansSettings settings = CoreNanigansSettings.Instance;
			// A zero or negative id returns before initialized is set, so tracked events keep
			// waiting in the queue.
			if (settings.NanigansAppId <= 0)
			{
				Logger.Warn("No Nanigans app id configured; ad tracking stays off");
				return;
			}
			sdk.Init(settings.NanigansAppId, settings.FacebookAppId);
			initialized = true;
			Flush();
		}

		public void SetUserId(string userId)
		{
			this.userId = userId;
			sdk.SetUserId(userId);
			Flush();
		}

		public void SetTrackingEnabled(bool enabled)
		{
			PlayerPrefs.SetInt(TrackingEnabledKey, enabled ? 1 : 0);
			PlayerPrefs.Save();
			// Disabling also drops what is already queued, so those events are not sent even if
			// tracking is enabled again later.
			if (!enabled)
				pending.Clear();
		}

		public bool IsTrackingEnabled()
		{
			// A missing key reads as 1, so tracking is on until SetTrackingEnabled(false) stores
			// 0.
			return PlayerPrefs.GetInt(TrackingEnabledKey, 1) == 1;
		}

		public void Destroy()
		{
			if (initialized)
				sdk.Shutdown();
			initialized = false;
			pending.Clear();
		}

		public void Dispose()
		{
			Destroy();
		}

		public void TrackAppLaunch(string deepLink = "")
		{
			// The flag is saved before Track runs, so an install is queued at most once per
			// device. The first launch queues install/main, then visit/dau; later launches queue
			// only the visit.
			if (PlayerPrefs.GetInt(InstalledKey, 0) == 0)
			{
				PlayerPrefs.SetInt(InstalledKey, 1);
				PlayerPrefs.Save();
				Track("install", "main", null);
			}
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			if (!string.IsNullOrEmpty(deepLink))
				parameters["deep_link"] = deepLink;
			Track("visit", "dau", parameters);
		}

		public void TrackUserLogin(string userId)
		{
			// SetUserId flushes earlier queued events first, so they reach the SDK before the
			// login.
			SetUserId(userId);
			Track("user", "login", null);
		}

		public void TrackUserRegistration(string userId)
		{
			SetUserId(userId);
			Track("user", "reg", null);
		}

		public void TrackAddToCart(float value, string sku, double quantity)
		{
			Track("user", "add_to_cart", Purchase(value, sku, quantity));
		}

		public void TrackPurchase(float value, string sku, double quantity)
		{
			Track("purchase", "main", Purchase(value, sku, quantity));
		}

		private static Dictionary<string, string> Purchase(float value, string sku, double quantity)
		{
			return new Dictionary<string, string>
			{
				{ "value", value.ToString(CultureInfo.InvariantCulture) },
				{ "sku", sku },
				{ "qty", quantity.ToString(CultureInfo.InvariantCulture) }
			};
		}

		private void Track(string type, string name, Dictionary<string, string> parameters)
		{
			if (!IsTrackingEnabled())
				return;
			// A null parameters argument becomes an empty dictionary, so the SDK never receives
			// null.
			pending.Enqueue(new PendingEvent { Type = type, Name = name, Parameters = parameters ?? new Dictionary<string, string>() });
			Flush();
		}

		private void Flush()
		{
			// An empty user id counts as unknown, the same as null.
			if (!initialized || string.IsNullOrEmpty(userId))
				return;
			while (pending.Count > 0)
			{
				PendingEvent e = pending.Dequeue();
				sdk.TrackEvent(e.Type, e.Name, e.Parameters);
			}
		}
	}
}
