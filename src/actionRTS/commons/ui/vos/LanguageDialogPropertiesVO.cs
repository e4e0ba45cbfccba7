/*
 * Carries the selectable languages for the language dialog; the list starts empty.
 */
using com.elroria.actionRTS.ui.vos;

using System.Collections.Generic;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class LanguageDialogPropertiesVO : IScreenPropertiesVO {
		public LanguageDialogPropertiesVO() {
			LanguageList = new List<LanguageVO>();
		}

		public List<LanguageVO> LanguageList {
			get;
			set;
		}
	}	
}
