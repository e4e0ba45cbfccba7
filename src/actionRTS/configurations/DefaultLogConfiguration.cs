/*
 * Log configuration whose constructor selects all log message types.
 */
using com.elroria.ggLog;

namespace com.elroria.actionRTS.configurations {
	public class DefaultLogConfiguration : LogConfiguration {
		public DefaultLogConfiguration() {
			SelectedLogMessages = LogMessageType.All;
		}
	}
}
