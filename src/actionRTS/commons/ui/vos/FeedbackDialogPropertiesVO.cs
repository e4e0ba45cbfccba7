/*
 * Carries a version string and a navigation callback for the feedback dialog.
 */
using com.elroria.actionRTS.ui.vos;

using System;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class FeedbackDialogPropertiesVO : IScreenPropertiesVO {
		public string Version {
			get;
			set;
		}

		public Action CallbackNavigationSystem {
			get;
			set;
		}

		public FeedbackDialogPropertiesVO() {
		}
	}	
}
