/*
 * Carries a language's name, code and ISO code for the dialog that confirms a language choice.
 */
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class LanguageConfirmationDialogPropertiesVO : IScreenPropertiesVO {
		public string Name {
			get;
			set;
		}

		public string Code {
			get;
			set;
		}

		public string CodeISO {
			get;
			set;
		}

		public LanguageConfirmationDialogPropertiesVO() {
		}
	}	
}
