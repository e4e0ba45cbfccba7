/*
 * Builds the dependency-injection context for the defense scene. Bindings come from the base class
 * and then four config classes. Startup runs two commands in sequence, and cheat commands are
 * registered on start and unregistered on removal. No server commands are mapped.
 */
using com.elroria.actionRTS.strangeioc;
using com.elroria.actionRTS.contexts.defense;
using com.elroria.actionRTS.contexts.defense.commands.logic;
using strange.extensions.context.api;
using strange.extensions.command.api;
using com.elroria.actionRTS.contexts.defense.startup.commands;
using com.elroria.actionRTS.contexts.defense.view.utils;
using com.elroria.actionRTS.contexts.defense.config;
using com.elroria.actionRTS.contexts.main.popovers.config;
using com.elroria.actionRTS.contexts.main.healthbars.config;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.defense
{
    public class DefenseContext : ASceneContext
    {
        public DefenseContext(MonoBehaviour view, bool autoStartup) : base(view, autoStartup)
        {
        }

        protected override void mapBindings()
        {
            // Base bindings go first, so the config classes add to them.
            base.mapBindings();

            StrangeConfig.MapBindings<DefenseCoreConfig>(this);
            StrangeConfig.MapBindings<UIDefenseConfig>(this);
            StrangeConfig.MapBindings<UIPopoverConfig>(this);
            StrangeConfig.MapBindings<UIHealthBarConfig>(this);
        }

        public override void mapServerCommands()
        {
        }

        public override void unmapServerCommands()
        {
        }

        /// <summary>
        /// Init commands for the DefenseContext
        /// </summary>
        /// <param name="initSequence"> sequence binder, if you need to execute multiple commands together </param>
        protected override void getInitCommands(ICommandBinding initSequence)
        {
            // Commands in the sequence run in order, so the defense layout is fetched before the
            // UI is initialised.
            initSequence.To<GetCurrentDefenseLayoutCommand>();
            initSequence.To<InitDefenseUICommand>();
        }

        public override IContext Start()
        {
            base.Start();

            // Registered only after the base start has run.
            DefenseCheatCommands.Register();

            return this;
        }

        public override void OnRemove()
        {
            base.OnRemove();

            // Unregisters what Start registered, so the cheats do not outlive this context.
            DefenseCheatCommands.Unregister();
        }
    }
}
