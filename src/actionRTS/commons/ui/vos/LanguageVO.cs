/*
 * One language entry: its display name, code, ISO code and whether it is the default.
 */
namespace com.elroria.actionRTS.commons.ui.vos	{
	public class LanguageVO {
		public LanguageVO() {
		}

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

		public bool isDefault {
			get;
			set;
		}
	}	
}
