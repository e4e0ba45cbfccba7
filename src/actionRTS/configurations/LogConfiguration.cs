/*
 * Serializable asset holding the selected log message types, with all types selected by default.
 */
using System;
using com.elroria.ggLog;
using UnityEngine;

namespace com.elroria.actionRTS.configurations {
	[Serializable]
	public class LogConfiguration : ScriptableObject {
		public LogMessageType SelectedLogMessages = LogMessageType.All;
	}
}
