/*
 * An empty strange View subclass with no members of its own.
 */
using strange.extensions.mediation.impl;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	public class PlayTimeTrackingView : View
	{
	}
}
