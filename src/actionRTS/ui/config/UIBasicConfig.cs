using com.elroria.actionRTS.strangeioc;
using com.elroria.actionRTS.ui.controller.services;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.ui.config
{
    /// <summary>
    /// Base of the scene contexts' UI configs. The dialog and panel framework normally comes from
    /// the main context (UICoreConfig); when a scene runs without it (started on its own), this
    /// config maps the framework into the scene context instead.
    /// </summary>
    public class UIBasicConfig : StrangeConfig
    {
        private bool ownsFramework;

        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);

            if (injectionBinder.GetBinding<IDialogService>() == null)
            {
                ownsFramework = true;
                UICoreConfig.BindFramework(injectionBinder);
            }
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            if (ownsFramework)
            {
                UICoreConfig.BindFrameworkCommands(commandBinder);
            }
        }
    }
}
