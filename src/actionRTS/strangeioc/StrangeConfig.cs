using strange.extensions.command.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.strangeioc
{
    /// <summary>
    /// One feature's share of a context's bindings. A context maps a config with
    /// StrangeConfig.MapBindings&lt;TConfig&gt;(this): injection bindings first, then command
    /// bindings, then mediator bindings, then whatever the config still has to wire by hand.
    /// </summary>
    public abstract class StrangeConfig
    {
        public static void MapBindings<TConfig>(MVCSContext context) where TConfig : StrangeConfig, new()
        {
            new TConfig().Map(context);
        }

        public void Map(MVCSContext context)
        {
            SetupBindings(context.injectionBinder);
            SetupCommandBindings(context.commandBinder);
            SetupMediatorBindings(context.mediationBinder);
            SetupCustomThings(context.injectionBinder, context.commandBinder);
        }

        protected virtual void SetupBindings(IInjectionBinder injectionBinder)
        {
        }

        protected virtual void SetupCommandBindings(ICommandBinder commandBinder)
        {
        }

        protected virtual void SetupMediatorBindings(IMediationBinder mediationBinder)
        {
        }

        /// <summary>
        /// Runs after the three binding steps, so bindings made there can already be resolved.
        /// </summary>
        protected virtual void SetupCustomThings(IInjectionBinder injectionBinder, ICommandBinder commandBinder)
        {
        }
    }
}
