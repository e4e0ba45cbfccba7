/*
 * Delivers the looked-up PvE retention chest quest, which may be null.
 */
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals.vos;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.signals
{
	public class GetRetentionChestQuestConfirmSignal : Signal<GetRetentionChestQuestConfirmVO>
	{
	}
}
