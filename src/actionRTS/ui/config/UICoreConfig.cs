/*
 * Maps the dialog and panel framework in two steps. BindFramework binds the two services, the
 * screen controller and all request, confirm and check signals as cross-context singletons.
 * BindFrameworkCommands then attaches a command to seven of the request signals. Both methods are
 * static because UIBasicConfig calls them too, when a scene context finds no IDialogService
 * binding, so the same set can be mapped into a scene context instead of the main one. Map runs
 * the injection step before the command step, so every signal already exists as a singleton when
 * its command is bound.
 */
using com.elroria.actionRTS.strangeioc;
using com.elroria.actionRTS.ui.controller;
using com.elroria.actionRTS.ui.controller.commands;
using com.elroria.actionRTS.ui.controller.services;
using com.elroria.actionRTS.ui.controller.services.impl;
using com.elroria.actionRTS.ui.controller.signals;
using com.elroria.actionRTS.ui.signals;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.ui.config
{
    /// <summary>
    /// The dialog and panel framework, mapped once in the main context: services, screen
    /// controller and signals are cross-context singletons, so mediators in every scene context
    /// share them; the open/close signals run their commands here.
    /// </summary>
    public class UICoreConfig : StrangeConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);
            // The binding work lives in a static method so that UIBasicConfig maps exactly the
            // same set when it has to own the framework.
            BindFramework(injectionBinder);
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);
            BindFrameworkCommands(commandBinder);
        }

        /// <summary>
        /// UIBasicConfig decides whether to call this by checking for an IDialogService binding, so
        /// that binding has to stay in this method.
        /// </summary>
        internal static void BindFramework(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<IDialogService>().To<DialogService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IPanelService>().To<PanelService>().ToSingleton().CrossContext();
            injectionBinder.Bind<UIScreenController>().ToSingleton().CrossContext();

            injectionBinder.Bind<OpenDialogSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CloseDialogSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdateDialogSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CloseAllDialogsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OpenPanelSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClosePanelSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CloseAllPanelsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdatePanelContentSignal>().ToSingleton().CrossContext();

            // No command is bound to these signals here; they are shared instances that code in
            // any context can dispatch and listen to.
            injectionBinder.Bind<OpenDialogConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OpenQuestDialogConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AllDialogClosedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OpenPanelConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClosePanelConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdatePanelConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CheckFirstSoloMissionSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CheckFirstSoloMissionDialogSignal>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// These bindings don't use Once, so each dispatch of a request signal runs a new instance
        /// of its command.
        /// </summary>
        internal static void BindFrameworkCommands(ICommandBinder commandBinder)
        {
            commandBinder.Bind<OpenDialogSignal>().To<OpenDialogCommand>();
            commandBinder.Bind<CloseDialogSignal>().To<CloseDialogCommand>();
            commandBinder.Bind<CloseAllDialogsSignal>().To<CloseAllDialogsCommand>();
            commandBinder.Bind<OpenPanelSignal>().To<OpenPanelCommand>();
            commandBinder.Bind<ClosePanelSignal>().To<ClosePanelCommand>();
            commandBinder.Bind<CloseAllPanelsSignal>().To<CloseAllPanelsCommand>();
            commandBinder.Bind<UpdatePanelContentSignal>().To<UpdatePanelContentCommand>();
        }
    }
}
