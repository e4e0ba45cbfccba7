/*
 * Sets up the gameplay scene context. It registers bindings by scanning gameplay namespaces and
 * applying five config classes, then queues four init commands. On start it launches the game and
 * registers cheat commands, which OnRemove unregisters again. Server command mapping is left empty
 * in this context.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.gameplay.config;
using com.elroria.actionRTS.contexts.gameplay.controller.commands;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.controller.services.impl;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.signals;
using com.elroria.actionRTS.contexts.gameplay.startup.commands;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.mediators;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.map;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.navigation;
using com.elroria.actionRTS.contexts.gameplay.view.signals;
using com.elroria.actionRTS.contexts.gameplay.view.utils;
using com.elroria.actionRTS.contexts.gameplay.view.views;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.main.controller.commands;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.healthbars.config;
using com.elroria.actionRTS.contexts.main.healthbars.controller.commands;
using com.elroria.actionRTS.contexts.main.popovers.config;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.navigation.view.views;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay
{
    public class GameplayContext : ASceneContext
    {
        public GameplayContext(MonoBehaviour view, bool autoStartup)
            : base(view, autoStartup)
        {
        }

        /// <summary>
        /// No server commands are mapped or unmapped for this context; both overrides are empty.
        /// </summary>
        public override void mapServerCommands()
        {
        }

        public override void unmapServerCommands()
        {
        }

        protected override void mapBindings()
        {
            // Base bindings are mapped first, so the scanned classes and configs below are added
            // on top of them.
            base.mapBindings();

            // Annotation scanning picks up only classes in these five namespaces. A class
            // annotated anywhere else is not bound by this call.
            implicitBinder.ScanForAnnotatedClasses(
                "com.elroria.actionRTS.contexts.gameplay.startup.commands",
                "com.elroria.actionRTS.contexts.gameplay.controller.commands",
                "com.elroria.actionRTS.contexts.gameplay.controller.services",
                "com.elroria.actionRTS.contexts.gameplay.view.mediators",
                "com.elroria.actionRTS.contexts.gameplay.view.views"
            );

            // Each config type is applied to this context in the order listed.
            StrangeConfig.MapBindings<GameplayCoreConfig>(this);
            StrangeConfig.MapBindings<GameplayLogicConfig>(this);
            StrangeConfig.MapBindings<UIGameplayConfig>(this);
            StrangeConfig.MapBindings<UIPopoverConfig>(this);
            StrangeConfig.MapBindings<UIHealthBarConfig>(this);
        }

        protected override void getInitCommands(ICommandBinding initSequence)
        {
            // Init commands are bound to the sequence in the order listed.
            initSequence.To<InitHealthBarUICommand>();
            initSequence.To<InitMapServiceCommand>();
            initSequence.To<InitGameplayModelCommand>();
            initSequence.To<InitGameplayUICommand>();
        }

        public override IContext Start()
        {
            // The game is started and cheats are registered only after the base start has
            // returned.
            base.Start();
            MonoSingleton<GameStateManager>.Instance.StartGame();
            GameplayCheatCommands.Register();
            return this;
        }

        public override void OnRemove()
        {
            // Cheat commands registered in Start are unregistered here after base removal, so they
            // do not outlive the context.
            base.OnRemove();
            GameplayCheatCommands.Unregister();
        }
    }
}
