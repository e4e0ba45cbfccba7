/*
 * Carries the processes listed in the current processes dialog; the list is null until assigned.
 */
using System.Collections.Generic;

using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class CurrentProcessesDialogPropertiesVO : IScreenPropertiesVO {
		public List<ProcessVO> Processes;
		
		public CurrentProcessesDialogPropertiesVO() {
		}
	}	
}
