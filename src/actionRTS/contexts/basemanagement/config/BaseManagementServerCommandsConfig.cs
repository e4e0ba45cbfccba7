/*
 * A StrangeConfig subclass whose two overrides only call their base implementations, so it adds no
 * bindings of its own.
 */
using com.elroria.actionRTS.strangeioc;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.contexts.basemanagement.config {
	public class BaseManagementServerCommandsConfig : StrangeConfig {
		protected override void SetupBindings(IInjectionBinder injectionBinder) {
			base.SetupBindings(injectionBinder);
		}

		protected override void SetupCommandBindings(ICommandBinder commandBinder) {
			base.SetupCommandBindings(commandBinder);
		}
	}
}
