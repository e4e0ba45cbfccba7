/*
 * Carries the processes for the current processes panel and derives the first process and the
 * process count from that list.
 */
using System.Collections.Generic;

using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class CurrentProcessesPanelPropertiesVO : IScreenPropertiesVO {
		public List<ProcessVO> Processes;

		/// <summary>
		/// Returns null when the list is null or empty.
		/// </summary>
		public ProcessVO CurrentProcess {
			get { return Processes != null && Processes.Count > 0 ? Processes[0] : null; }
		}

		/// <summary>
		/// Returns 0 when the list is null.
		/// </summary>
		public int CurrentProcessesAmount {
			get { return Processes != null ? Processes.Count : 0; }
		}

		public CurrentProcessesPanelPropertiesVO() {
		}
	}	
}
