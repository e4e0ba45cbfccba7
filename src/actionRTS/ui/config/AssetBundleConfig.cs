/*
 * Registers the file and asset bundle loading types with the context's injector as cross-context
 * singletons, then attaches a command to each of two signals. Map calls SetupBindings before
 * SetupCommandBindings, so both signals already exist as shared singleton instances when their
 * commands are bound to them. A dispatch of FileRequestSignal runs FileRequestCommand, and a
 * dispatch of UpdateEnvironmentDataSignal runs UpdateEnvironmentDataCommand.
 */
using com.elroria.actionRTS.assetbundle.services;
using com.elroria.actionRTS.contexts.main.services.impl;
using com.elroria.actionRTS.strangeioc;
using com.elroria.assetbundle.fileLoading.controller;
using com.elroria.assetbundle.fileLoading.model;
using com.elroria.assetbundle.fileLoading.model.assetBundles;
using com.elroria.assetbundle.fileLoading.signal;
using com.elroria.assetbundle.locale.model;
using com.elroria.assetbundle.platform.model;
using com.elroria.assetbundle.utils.android;
using com.elroria.environment.controller;
using com.elroria.environment.model;
using com.elroria.environment.path.data;
using com.elroria.environment.path.factory;
using com.elroria.environment.path.model;
using com.elroria.environment.signal;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.ui.config
{
    /// <summary>
    /// What loading files and asset bundles needs: the file and bundle models, the platform and
    /// locale models the bundle paths are built from, the environment's path data, the per-scene
    /// bundle preloading, and the file request and environment update signals with their commands.
    /// All are shared with every context.
    /// </summary>
    public class AssetBundleConfig : StrangeConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);

            // Each model and the preload service exist once for all contexts, so state one scene
            // stores in them is what the next scene finds.
            injectionBinder.Bind<AssetBundleModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IFileDataModel>().To<FileDataModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IPlatformModel>().To<PlatformModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ILocaleModel>().To<LocaleModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<AndroidNativeSdkBridge>().ToSingleton().CrossContext();
            injectionBinder.Bind<IAssetBundlePreloadService>().To<AssetBundlePreloadService>().ToSingleton().CrossContext();

            // The environment data, path factory and path model are shared the same way, so every
            // context builds paths from the same environment data.
            injectionBinder.Bind<IEnvironmentModel>().To<EnvironmentModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IEnvironmentData>().To<EnvironmentData>().ToSingleton().CrossContext();
            injectionBinder.Bind<IPathFactory>().To<PathFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<IEnvironmentPathModel>().To<EnvironmentPathModel>().ToSingleton().CrossContext();

            // These signals must be bound here, before SetupCommandBindings, so the command
            // bindings below attach to these same shared instances.
            injectionBinder.Bind<FileRequestSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdateEnvironmentDataSignal>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            // Neither binding uses Once, so every dispatch runs a new instance of its command.
            commandBinder.Bind<FileRequestSignal>().To<FileRequestCommand>();
            commandBinder.Bind<UpdateEnvironmentDataSignal>().To<UpdateEnvironmentDataCommand>();
        }
    }
}
