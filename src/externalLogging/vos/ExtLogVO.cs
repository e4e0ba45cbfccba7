/*
 * Value object for an external log entry: the constructor builds a display text
 * "eventId/subErrorID: text" and a WWWForm holding the three raw fields. Equality and hashing use
 * only ErrorText.
 */
using UnityEngine;

namespace com.elroria.externalLogging.vos
{
	public class ExtLogVO
	{
		public WWWForm LogData { get; private set; }
		public string ErrorText { get; private set; }
		public string EventId { get; private set; }
		public string SubErrorID { get; private set; }
		
		public ExtLogVO(string eventId, string subErrorID, string errorText = "")
		{
			EventId = eventId;
			SubErrorID = subErrorID;
			ErrorText = eventId + "/" + subErrorID + ": " + errorText;
			LogData = new WWWForm();
			LogData.AddField("eventId", eventId);
			LogData.AddField("subErrorId", subErrorID);
			LogData.AddField("errorText", errorText);
		}
		
		public void SetErrorText(string newText)
		{
			// Keeps everything up to and including the first space, e.g. "A/B: old" becomes "A/B:
			// new"; LogData keeps the old text.
			ErrorText = ErrorText.Substring(0, ErrorText.IndexOf(" ") + 1) + newText;
		}

		public override int GetHashCode()
		{
			return ErrorText.GetHashCode();
		}
		
		public override bool Equals(object obj)
		{
			return obj != null && obj is ExtLogVO && (obj as ExtLogVO).ErrorText == ErrorText;
		}

		public override string ToString()
		{
			return ErrorText + "\n" + LogData;
		}
	}
}
