/*
 * Adds the common context's bindings after the base StrangeConfig's: one shared
 * ProcessesChangedSignal and CurrentProcessesMediator for CurrentProcessesView. Each override
 * calls the base method first and only then adds its own binding.
 */
using com.elroria.actionRTS.contexts.common.view.mediators;
using com.elroria.actionRTS.contexts.common.view.signals;
using com.elroria.actionRTS.contexts.common.view.views;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.contexts.common.config
{
    public class CommonCoreConfig : StrangeConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);
            // ToSingleton makes every injection point receive the same signal instance, so
            // dispatching and listening code share one signal.
            injectionBinder.Bind<ProcessesChangedSignal>().ToSingleton();
        }

        protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
        {
            base.SetupMediatorBindings(mediationBinder);
            // Each CurrentProcessesView gets a CurrentProcessesMediator.
            mediationBinder.Bind<CurrentProcessesView>().To<CurrentProcessesMediator>();
        }
    }
}
