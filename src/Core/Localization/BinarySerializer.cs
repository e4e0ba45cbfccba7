using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Core.Localization
{
	/// <summary>
	/// The binary language pack: with BinaryWriter encoding (UTF-8 strings with 7-bit length
	/// prefix, little-endian integers): string "CLP1", string language name, string version,
	/// int64 deploy time (Unix seconds, UTC), int32 text count, then count pairs of string id,
	/// string text.
	/// </summary>
	public static class BinarySerializer
	{
		private const string Magic = "CLP1";

		public static byte[] Serialize(string languageName, LanguageVersion version, IDictionary<string, string> texts)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
				{
					writer.Write(Magic);
					writer.Write(languageName ?? "");
					writer.Write(version.Version ?? "");
					writer.Write(new DateTimeOffset(DateTime.SpecifyKind(version.DeployTime, DateTimeKind.Utc)).ToUnixTimeSeconds());
					writer.Write(texts.Count);
					foreach (KeyValuePair<string, string> text in texts)
					{
						writer.Write(text.Key);
						writer.Write(text.Value ?? "");
					}
				}
				return stream.ToArray();
			}
		}

		/// <summary>
		/// Reads a pack; throws InvalidDataException for data that is not one.
		/// </summary>
		public static void Deserialize(byte[] data, out string languageName, out LanguageVersion version, out IDictionary<string, string> texts)
		{
			try
			{
				using (BinaryReader reader = new BinaryReader(new MemoryStream(data), Encoding.UTF8))
				{
					if (reader.ReadString() != Magic)
						throw new InvalidDataException("Not a language pack");
					languageName = reader.ReadString();
					string label = reader.ReadString();
					DateTime deployed = DateTimeOffset.FromUnixTimeSeconds(reader.ReadInt64()).UtcDateTime;
					version = new LanguageVersion(label, deployed);
					int count = reader.ReadInt32();
					Dictionary<string, string> result = new Dictionary<string, string>(Math.Max(0, count));
					for (int i = 0; i < count; i++)
					{
						string key = reader.ReadString();
						result[key] = reader.ReadString();
					}
					texts = result;
				}
			}
			catch (EndOfStreamException e)
			{
				throw new InvalidDataException("Truncated language pack", e);
			}
		}
	}
}
