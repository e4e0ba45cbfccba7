/*
 * Sets up world assignment: signals for fetching server instances, updating the cached instance,
 * web service responses and server selection, plus a configuration asset loaded from Unity
 * Resources and the web request service. Three of the signals run commands.
 * WebServiceResponseSignal and SelectServerResponseSignal only reach listeners added to their
 * shared instances.
 */
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.startup.commands;
using com.elroria.actionRTS.strangeioc;
using com.elroria.network.worldassignment.config;
using com.elroria.network.worldassignment.services;
using com.elroria.network.worldassignment.services.impl;
using com.elroria.network.worldassignment.signals;

using strange.extensions.command.api;
using strange.extensions.injector.api;

using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.config
{
    public class WorldAssignmentConfig : StrangeConfig
    {
        public WorldAssignmentConfig()
        { }

        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);

            injectionBinder.Bind<GetServerInstancesSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdateCachedServerInstanceSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<WebServiceResponseSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SelectServerSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SelectServerResponseSignal>().ToSingleton().CrossContext();

            // Resources.Load returns null if no asset is at this path under a Resources folder.
            // The loaded asset must implement IWorldAssignmentConfiguration to be injected under
            // that interface.
            Object binder = Resources.Load("Configurations/WorldAssignmentConfiguration");

            // The cast to object binds this one loaded instance instead of a type for the injector
            // to construct.
            injectionBinder.Bind<IWorldAssignmentConfiguration>().To((object)binder).CrossContext();
            injectionBinder.Bind<IWebServiceRequestService>().To<WebServiceRequestService>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            commandBinder.Bind<GetServerInstancesSignal>().To<GetServerInstancesCommand>();
            commandBinder.Bind<UpdateCachedServerInstanceSignal>().To<UpdateCachedServerInstanceCommand>();
            commandBinder.Bind<SelectServerSignal>().To<SelectServerCommand>();
        }
    }
}
