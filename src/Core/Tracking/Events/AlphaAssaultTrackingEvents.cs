// Tracking events specific to this game (Thrift structs, see Core.Tracking.ThriftEvent).
using Core.Tracking;

namespace ElroRia.Alpha_assault.Tracking
{

	/// <summary>
	/// The player moved from one scene to another; Loadingtime in milliseconds.
	/// Fields are numbered in the order of FieldNames.
	/// </summary>
	public class ViewChange : ThriftEvent
	{
		private static readonly string[] Fields =
		{
			"EventId", "Timestamp", "PlayerId", "GameId", "ZoneId", "Game_map_name", "Game_view_name",
			"Loadingtime"
		};

		public ViewChange()
		{
			EventId = ViewChangeConstants.EVENT_ID;
		}

		protected override string[] FieldNames
		{
			get { return Fields; }
		}

		public int EventId { get; set; }
		public int Timestamp { get; set; }
		public int PlayerId { get; set; }
		public int GameId { get; set; }
		public int ZoneId { get; set; }
		public string Game_map_name { get; set; }
		public string Game_view_name { get; set; }
		public int Loadingtime { get; set; }
	}

	/// <summary>
	/// A dialog was shown, with what triggered it.
	/// Fields are numbered in the order of FieldNames.
	/// </summary>
	public class DialogTracking : ThriftEvent
	{
		private static readonly string[] Fields =
		{
			"EventId", "Client_timestamp", "PlayerId", "InstanceId", "NetworkId", "GameId", "ZoneId",
			"Dialog_content_name", "Dialog_trigger_name"
		};

		public DialogTracking()
		{
			EventId = DialogTrackingConstants.EVENT_ID;
		}

		protected override string[] FieldNames
		{
			get { return Fields; }
		}

		public int EventId { get; set; }
		public int Client_timestamp { get; set; }
		public int PlayerId { get; set; }
		public int InstanceId { get; set; }
		public int NetworkId { get; set; }
		public int GameId { get; set; }
		public int ZoneId { get; set; }
		public string Dialog_content_name { get; set; }
		public string Dialog_trigger_name { get; set; }
	}
}
