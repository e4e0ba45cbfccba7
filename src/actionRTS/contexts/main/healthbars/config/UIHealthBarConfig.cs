/*
 * Health bar UI configuration that registers no mediator bindings, because its override is empty.
 */
using com.elroria.actionRTS.strangeioc;

using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.contexts.main.healthbars.config
{
	public class UIHealthBarConfig : StrangeConfig
	{
		protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
		{
		}
	}
}
