// Tracking events of the core event catalogue (Thrift structs, see Core.Tracking.ThriftEvent).
using Core.Tracking;

namespace Elroria.Core.Tracking
{
	/// <summary>
	/// The store a purchase or shop visit belongs to.
	/// </summary>
	public enum StoreType
	{
		/// <summary>
		/// ThriftEvent sends this as its number, so UNKNOWN travels as 0 and AMAZON as 3;
		/// reordering members changes what is sent.
		/// </summary>
		UNKNOWN,
		ITUNES,
		GOOGLEPLAY,
		AMAZON
	}

	/// <summary>
	/// Which shop variant the client shows.
	/// </summary>
	public enum ShopType
	{
		/// <summary>
		/// Sent as its number: UNKNOWN, the default of a new event's ShopId, as 0, Shop1 as 1 and
		/// Shop2 as 2.
		/// </summary>
		UNKNOWN,
		Shop1,
		Shop2
	}

	/// <summary>
	/// The client's progress through start-up and game states.
	/// Fields are numbered in the order of FieldNames.
	/// </summary>
	public class ClientFunnel : ThriftEvent
	{
		/// <summary>
		/// Each name's position plus one is its Thrift field id, so EventId is field 1 and
		/// Gamestate_name field 20. ThriftEvent.Read skips ids beyond the list, so appending a name
		/// keeps older readers working, while inserting or reordering renumbers every later field.
		/// Every name must match a public property, or the first Write, Read or ToString throws.
		/// </summary>
		private static readonly string[] Fields =
		{
			"EventId", "Event_mapping_version", "Client_timestamp", "PlayerId", "InstanceId", "NetworkId",
			"GameId", "ZoneId", "Account_hash", "Device_language_code", "Client_language_code",
			"Connection_type_name", "Device_id", "Platform_id", "Client_version", "Session_length_ms",
			"Session_type_name", "Session_count", "Gamestate_count_session", "Gamestate_name"
		};

		public ClientFunnel()
		{
			// Id and mapping version are set on every new instance; a later Read of data that
			// carries other values overwrites them.
			EventId = ClientFunnelConstants.EVENT_ID;
			Event_mapping_version = ClientFunnelConstants.MAPPING_VERSION;
		}

		protected override string[] FieldNames
		{
			get { return Fields; }
		}

		public int EventId { get; set; }
		public int Event_mapping_version { get; set; }
		public int Client_timestamp { get; set; }
		/// <summary>
		/// As a string this field is left out of the data while null, whereas int fields are always
		/// written, as 0 if never set.
		/// </summary>
		public string PlayerId { get; set; }
		public int InstanceId { get; set; }
		public int NetworkId { get; set; }
		public int GameId { get; set; }
		public int ZoneId { get; set; }
		public string Account_hash { get; set; }
		public string Device_language_code { get; set; }
		public string Client_language_code { get; set; }
		public string Connection_type_name { get; set; }
		/// <summary>
		/// ThriftEvent can send this only if DeviceType is an enum; TypeOf throws
		/// NotSupportedException for any type other than int, long, bool, double, string and enums.
		/// </summary>
		public DeviceType Device_id { get; set; }
		public PlatformType Platform_id { get; set; }
		public string Client_version { get; set; }
		/// <summary>
		/// Milliseconds in an int, so at most 2147483647 ms, about 24.8 days, fit.
		/// </summary>
		public int Session_length_ms { get; set; }
		public string Session_type_name { get; set; }
		public int Session_count { get; set; }
		public int Gamestate_count_session { get; set; }
		public string Gamestate_name { get; set; }
	}

	/// <summary>
	/// The player started a purchase.
	/// Fields are numbered in the order of FieldNames.
	/// </summary>
	public class CheckOut : ThriftEvent
	{
		/// <summary>
		/// Field ids differ between events: here Microtime is field 4, so PlayerId is field 5,
		/// whereas in ClientFunnel PlayerId is field 4.
		/// </summary>
		private static readonly string[] Fields =
		{
			"EventId", "Event_mapping_version", "Client_timestamp", "Microtime", "PlayerId", "InstanceId",
			"NetworkId", "GameId", "ZoneId", "SessionId", "ShopId"
		};

		public CheckOut()
		{
			EventId = CheckOutConstants.EVENT_ID;
			Event_mapping_version = CheckOutConstants.MAPPING_VERSION;
		}

		protected override string[] FieldNames
		{
			get { return Fields; }
		}

		public int EventId { get; set; }
		public int Event_mapping_version { get; set; }
		public int Client_timestamp { get; set; }
		/// <summary>
		/// Kept as a string, so it is left out while null instead of defaulting to 0 like
		/// Client_timestamp.
		/// </summary>
		public string Microtime { get; set; }
		public string PlayerId { get; set; }
		public int InstanceId { get; set; }
		public int NetworkId { get; set; }
		public int GameId { get; set; }
		public int ZoneId { get; set; }
		public string SessionId { get; set; }
		/// <summary>
		/// Read restores it through Enum.ToObject, so a number with no named ShopType member
		/// becomes an unnamed value rather than failing.
		/// </summary>
		public ShopType ShopId { get; set; }
	}

	/// <summary>
	/// The player opened the feedback form.
	/// Fields are numbered in the order of FieldNames.
	/// </summary>
	public class Feedback : ThriftEvent
	{
		/// <summary>
		/// Ten fields; Feedback_source_id, field 9, can be sent only if FeedbackSource is an enum.
		/// </summary>
		private static readonly string[] Fields =
		{
			"EventId", "Event_mapping_version", "Client_timestamp", "PlayerId", "InstanceId", "NetworkId",
			"GameId", "ZoneId", "Feedback_source_id", "Feedback_source_language_code"
		};

		public Feedback()
		{
			EventId = FeedbackConstants.EVENT_ID;
			Event_mapping_version = FeedbackConstants.MAPPING_VERSION;
		}

		protected override string[] FieldNames
		{
			get { return Fields; }
		}

		public int EventId { get; set; }
		public int Event_mapping_version { get; set; }
		public int Client_timestamp { get; set; }
		public string PlayerId { get; set; }
		public int InstanceId { get; set; }
		public int NetworkId { get; set; }
		public int GameId { get; set; }
		public int ZoneId { get; set; }
		public FeedbackSource Feedback_source_id { get; set; }
		public string Feedback_source_language_code { get; set; }
	}

	/// <summary>
	/// A snapshot of the client's performance in the current game state.
	/// Fields are numbered in the order of FieldNames.
	/// </summary>
	public class InGamePerformance : ThriftEvent
	{
		/// <summary>
		/// The only event in this file without Event_mapping_version, so PlayerId is field 3 here.
		/// DeviceId (field 10) and DeviceType (field 11) are separate fields.
		/// </summary>
		private static readonly string[] Fields =
		{
			"EventId", "Date", "PlayerId", "InstanceId", "NetworkId", "GameId", "ZoneId", "AccountId",
			"Lang", "DeviceId", "DeviceType", "ConnectionType", "BuildVersion", "StoreId", "SessionId",
			"SessionTime", "InGameState", "MemoryUsage", "Animations", "Level"
		};

		public InGamePerformance()
		{
			// Only the event id is preset, since this event has no mapping-version field.
			EventId = InGamePerformanceConstants.EVENT_ID;
		}

		protected override string[] FieldNames
		{
			get { return Fields; }
		}

		public int EventId { get; set; }
		public int Date { get; set; }
		public string PlayerId { get; set; }
		public int InstanceId { get; set; }
		public int NetworkId { get; set; }
		public int GameId { get; set; }
		public int ZoneId { get; set; }
		public string AccountId { get; set; }
		public string Lang { get; set; }
		/// <summary>
		/// Holds the DeviceType enum and travels as i32, while the DeviceType property below is a
		/// free string sent as field 11.
		/// </summary>
		public DeviceType DeviceId { get; set; }
		public string DeviceType { get; set; }
		public string ConnectionType { get; set; }
		public int BuildVersion { get; set; }
		public StoreType StoreId { get; set; }
		/// <summary>
		/// An int here but a string in CheckOut, ShopLoaded and GamePaymentshopClick, so the same
		/// name travels as i32 in this event and as a string in those.
		/// </summary>
		public int SessionId { get; set; }
		public int SessionTime { get; set; }
		public string InGameState { get; set; }
		public int MemoryUsage { get; set; }
		public string Animations { get; set; }
		public int Level { get; set; }
	}

	/// <summary>
	/// The payment shop finished loading.
	/// Fields are numbered in the order of FieldNames.
	/// </summary>
	public class ShopLoaded : ThriftEvent
	{
		/// <summary>
		/// Fourteen fields. The first eleven match CheckOut name for name and type, then StoreId,
		/// DeviceId and ConnectionType follow as fields 12 to 14.
		/// </summary>
		private static readonly string[] Fields =
		{
			"EventId", "Event_mapping_version", "Client_timestamp", "Microtime", "PlayerId", "InstanceId",
			"NetworkId", "GameId", "ZoneId", "SessionId", "ShopId", "StoreId", "DeviceId", "ConnectionType"
		};

		public ShopLoaded()
		{
			EventId = ShopLoadedConstants.EVENT_ID;
			Event_mapping_version = ShopLoadedConstants.MAPPING_VERSION;
		}

		protected override string[] FieldNames
		{
			get { return Fields; }
		}

		public int EventId { get; set; }
		public int Event_mapping_version { get; set; }
		public int Client_timestamp { get; set; }
		public string Microtime { get; set; }
		public string PlayerId { get; set; }
		public int InstanceId { get; set; }
		public int NetworkId { get; set; }
		public int GameId { get; set; }
		public int ZoneId { get; set; }
		public string SessionId { get; set; }
		public ShopType ShopId { get; set; }
		public StoreType StoreId { get; set; }
		public DeviceType DeviceId { get; set; }
		public string ConnectionType { get; set; }
	}

	/// <summary>
	/// The player opened the payment shop.
	/// Fields are numbered in the order of FieldNames.
	/// </summary>
	public class GamePaymentshopClick : ThriftEvent
	{
		/// <summary>
		/// No Microtime and no ShopId, so SessionId is field 9 and StoreId field 10, against 10 and
		/// 12 in ShopLoaded.
		/// </summary>
		private static readonly string[] Fields =
		{
			"EventId", "Event_mapping_version", "Client_timestamp", "PlayerId", "InstanceId", "NetworkId",
			"GameId", "ZoneId", "SessionId", "StoreId", "DeviceId", "ConnectionType"
		};

		public GamePaymentshopClick()
		{
			EventId = GamePaymentshopClickConstants.EVENT_ID;
			Event_mapping_version = GamePaymentshopClickConstants.MAPPING_VERSION;
		}

		protected override string[] FieldNames
		{
			get { return Fields; }
		}

		public int EventId { get; set; }
		public int Event_mapping_version { get; set; }
		public int Client_timestamp { get; set; }
		public string PlayerId { get; set; }
		public int InstanceId { get; set; }
		public int NetworkId { get; set; }
		public int GameId { get; set; }
		public int ZoneId { get; set; }
		public string SessionId { get; set; }
		public StoreType StoreId { get; set; }
		public DeviceType DeviceId { get; set; }
		public string ConnectionType { get; set; }
	}

	/// <summary>
	/// Hardware and platform of the device, sent once per start.
	/// Fields are numbered in the order of FieldNames.
	/// </summary>
	public class UnityDeviceInformation : ThriftEvent
	{
		/// <summary>
		/// Thirty-three fields, numbered 1 to 33 in this order, so Advertiser_vendor is field 33.
		/// </summary>
		private static readonly string[] Fields =
		{
			"EventId", "Event_mapping_version", "Client_timestamp", "PlayerId", "InstanceId", "NetworkId",
			"GameId", "ZoneId", "Account_hash", "Device_language", "Device_id", "Platform_id",
			"Device_unique_id", "Device_os", "Device_model", "Screen_dpi", "Screen_resolution_x",
			"Screen_resolution_y", "Screen_size_x", "Screen_size_y", "Cpu_name", "Processor_count",
			"Cpu_memory_total", "Cpu_memory_free", "Is_64bit", "Gpu_name", "Gpu_vendor", "Gpu_version",
			"Gpu_memory", "Free_disk_space", "Store_id", "Android_device_name", "Advertiser_vendor"
		};

		public UnityDeviceInformation()
		{
			// Set as literals here, whereas the other events take them from their Constants
			// classes; changing them means editing this constructor.
			EventId = 133;
			Event_mapping_version = 1;
		}

		protected override string[] FieldNames
		{
			get { return Fields; }
		}

		public int EventId { get; set; }
		public int Event_mapping_version { get; set; }
		public int Client_timestamp { get; set; }
		public string PlayerId { get; set; }
		public int InstanceId { get; set; }
		public int NetworkId { get; set; }
		public int GameId { get; set; }
		public int ZoneId { get; set; }
		public string Account_hash { get; set; }
		public string Device_language { get; set; }
		public DeviceType Device_id { get; set; }
		public PlatformType Platform_id { get; set; }
		public string Device_unique_id { get; set; }
		public string Device_os { get; set; }
		public string Device_model { get; set; }
		public int Screen_dpi { get; set; }
		public int Screen_resolution_x { get; set; }
		public int Screen_resolution_y { get; set; }
		public int Screen_size_x { get; set; }
		public int Screen_size_y { get; set; }
		public string Cpu_name { get; set; }
		public int Processor_count { get; set; }
		public int Cpu_memory_total { get; set; }
		public int Cpu_memory_free { get; set; }
		/// <summary>
		/// An int, not a bool, so it travels as i32. Read skips a Thrift bool arriving in field 25
		/// and leaves the value at 0.
		/// </summary>
		public int Is_64bit { get; set; }
		public string Gpu_name { get; set; }
		public string Gpu_vendor { get; set; }
		public string Gpu_version { get; set; }
		public int Gpu_memory { get; set; }
		public int Free_disk_space { get; set; }
		/// <summary>
		/// Named Store_id here but StoreId in other events; ThriftEvent.Read matches fields by
		/// number only, so the name matters just for the FieldNames lookup.
		/// </summary>
		public StoreType Store_id { get; set; }
		public string Android_device_name { get; set; }
		public string Advertiser_vendor { get; set; }
	}
}
