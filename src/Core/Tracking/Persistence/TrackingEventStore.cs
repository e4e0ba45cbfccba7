using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Core.Tracking.Persistence
{
	/// <summary>
	/// Keeps the important tracking events in one file. Layout (little-endian, BinaryWriter):
	/// int32 version (1), int32 count, then per event: int32 event id, string type name,
	/// int32 length, that many bytes of Thrift data. Writes go to a temp file that then
	/// replaces the old one, so a crash never leaves half a file.
	/// </summary>
	internal class TrackingEventStore
	{
		private const int FormatVersion = 1;

		private readonly string path;

		public TrackingEventStore(string path)
		{
			this.path = path;
		}

		public LocalStorageIOStatus Save(IEnumerable<TrackedEvent> events)
		{
			try
			{
				List<TrackedEvent> list = new List<TrackedEvent>(events);
				if (list.Count == 0)
				{
					if (File.Exists(path))
						File.Delete(path);
					return LocalStorageIOStatus.OK;
				}
				string temp = path + ".tmp";
				using (BinaryWriter writer = new BinaryWriter(File.Create(temp), Encoding.UTF8))
				{
					writer.Write(FormatVersion);
					writer.Write(list.Count);
					foreach (TrackedEvent e in list)
					{
						writer.Write(e.EventId);
						writer.Write(e.TypeName ?? "");
						writer.Write(e.Data.Length);
						writer.Write(e.Data);
					}
				}
				File.Move(temp, path, true);
				return LocalStorageIOStatus.OK;
			}
			catch (Exception)
			{
				return LocalStorageIOStatus.IO_ERROR;
			}
		}

		public LocalStorageIOStatus Load(List<TrackedEvent> into)
		{
			if (!File.Exists(path))
				return LocalStorageIOStatus.OK;
			List<TrackedEvent> loaded = new List<TrackedEvent>();
			try
			{
				using (BinaryReader reader = new BinaryReader(File.OpenRead(path), Encoding.UTF8))
				{
					if (reader.ReadInt32() != FormatVersion)
						throw new InvalidDataException("Unknown tracking store version");
					int count = reader.ReadInt32();
					for (int i = 0; i < count; i++)
					{
						int eventId = reader.ReadInt32();
						string typeName = reader.ReadString();
						int length = reader.ReadInt32();
						byte[] data = reader.ReadBytes(length);
						if (data.Length != length)
							throw new EndOfStreamException();
						loaded.Add(new TrackedEvent(eventId, typeName, data, true));
					}
				}
			}
			catch (Exception)
			{
				// An unreadable store is dropped so it cannot block tracking for good.
				try { File.Delete(path); } catch (Exception) { }
				return LocalStorageIOStatus.IO_ERROR;
			}
			into.AddRange(loaded);
			return LocalStorageIOStatus.OK;
		}
	}
}
