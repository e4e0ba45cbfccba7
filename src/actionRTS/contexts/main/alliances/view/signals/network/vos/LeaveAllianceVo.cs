/*
 * Empty payload for a leave request; it carries no fields.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos
{
	public class LeaveAllianceVo
	{
	}
}
