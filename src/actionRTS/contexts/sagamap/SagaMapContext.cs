/*
 * Wires the saga map scene into the StrangeIoC context: after the base bindings, six config groups
 * are mapped onto this context, the saga map's own core and UI configs and the shared retention
 * chest, popover, rate-me and alliance UI configs. Server commands are neither mapped nor unmapped
 * here. The init sequence gets the saga map model command followed by the saga map UI command.
 * Start and OnRemove pair registering and unregistering the saga map cheat commands around the
 * base lifecycle.
 */
using com.elroria.actionRTS.contexts.sagamap.config;
using com.elroria.actionRTS.contexts.sagamap.startup.commands;
using com.elroria.actionRTS.contexts.sagamap.view.utils;
using com.elroria.actionRTS.contexts.main.popovers.config;
using com.elroria.actionRTS.contexts.main.retentionchests.config;
using com.elroria.actionRTS.contexts.main.rateme.config;
using com.elroria.actionRTS.contexts.main.alliances.config;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.command.api;
using strange.extensions.context.api;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.sagamap
{
    /// <summary>
    /// Scene context of the saga map: the map model is requested first, then the map's panels open.
    /// </summary>
    public class SagaMapContext : ASceneContext
    {
        public SagaMapContext(MonoBehaviour view, bool autoStartup) : base(view, autoStartup)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();

            StrangeConfig.MapBindings<SagaMapCoreConfig>(this);
            StrangeConfig.MapBindings<UISagaMapConfig>(this);
            StrangeConfig.MapBindings<UIRetentionChestConfig>(this);
            StrangeConfig.MapBindings<UIPopoverConfig>(this);
            StrangeConfig.MapBindings<UIRateMeConfig>(this);
            StrangeConfig.MapBindings<UIAllianceConfig>(this);
        }

        /// <summary>
        /// Left empty, as is the unmap below, so this context adds and removes no server command
        /// mappings of its own.
        /// </summary>
        public override void mapServerCommands()
        {
        }

        public override void unmapServerCommands()
        {
        }

        protected override void getInitCommands(ICommandBinding initSequence)
        {
            initSequence.To<InitSagaMapModelCommand>();
            initSequence.To<InitSagaMapUICommand>();
        }

        public override IContext Start()
        {
            base.Start();
            // Runs only after base.Start has returned; the matching Unregister happens in OnRemove
            // after the base teardown, so the two calls stay paired.
            SagaMapCheatCommands.Register();
            return this;
        }

        public override void OnRemove()
        {
            base.OnRemove();
            SagaMapCheatCommands.Unregister();
        }
    }
}
