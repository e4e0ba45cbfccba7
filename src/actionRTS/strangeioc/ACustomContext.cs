using System;
using System.Collections.Generic;
using Extensions.External.DallaBex.messageHandling.model;
using Extensions.External.DallaBex.messageHandling.model.impl;
using Extensions.External.DallaBex.messageHandling.signals;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;
using UnityEngine;
using DataNetworkCommandType = Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork.DataNetworkCommandType;

namespace com.elroria.actionRTS.strangeioc
{
    /// <summary>
    /// Context base of the game. Besides the usual MVCS binders it routes pushed server messages:
    /// MapServerCommand registers a signal for a message type in the shared ServerCommandModel, and
    /// each message of that type runs a fresh command with the raw payload (byte[]) injected.
    /// Server commands are mapped when the context starts and unmapped when it is removed.
    /// </summary>
    public abstract class ACustomContext : MVCSContext
    {
        private readonly Dictionary<DataNetworkCommandType, ReceiveServerMessageSignal> serverSignals =
            new Dictionary<DataNetworkCommandType, ReceiveServerMessageSignal>();

        private bool serverCommandsMapped;

        protected ACustomContext(MonoBehaviour view, bool autoStartup) : base(view, autoStartup)
        {
        }

        /// <summary>
        /// Message type to signal table shared by all contexts; set in Start.
        /// </summary>
        public IServerCommandModel ServerCommandModel { get; protected set; }

        protected override void mapBindings()
        {
            base.mapBindings();

            // The first context creates the table; later contexts find it through the cross-context
            // binder.
            if (injectionBinder.GetBinding<IServerCommandModel>() == null)
            {
                injectionBinder.Bind<IServerCommandModel>().To<ServerCommandModel>().ToSingleton().CrossContext();
            }
        }

        public override IContext Start()
        {
            base.Start();

            ServerCommandModel = injectionBinder.GetInstance<IServerCommandModel>();
            mapServerCommands();
            serverCommandsMapped = true;
            return this;
        }

        public override void OnRemove()
        {
            if (serverCommandsMapped)
            {
                serverCommandsMapped = false;
                unmapServerCommands();
            }
            base.OnRemove();
        }

        public abstract void mapServerCommands();

        public abstract void unmapServerCommands();

        /// <summary>
        /// Runs TCommand for every pushed message of the given type. A later mapping of the same
        /// type replaces this one.
        /// </summary>
        public void MapServerCommand<TCommand>(DataNetworkCommandType messageType) where TCommand : ICommand
        {
            ReceiveServerMessageSignal signal = new ReceiveServerMessageSignal();
            Type commandType = typeof(TCommand);
            signal.AddListener(payload => ExecuteServerCommand(commandType, payload));
            serverSignals[messageType] = signal;
            ServerCommandModel.RegisterSignal(messageType, signal);
        }

        /// <summary>
        /// Removes this context's mapping of the type; a mapping made by another context stays.
        /// </summary>
        public void UnmapServerCommand<TCommand>(DataNetworkCommandType messageType) where TCommand : ICommand
        {
            ReceiveServerMessageSignal signal;
            if (!serverSignals.TryGetValue(messageType, out signal))
            {
                return;
            }
            serverSignals.Remove(messageType);

            if (ServerCommandModel != null && ServerCommandModel.HasSignal(messageType)
                && ServerCommandModel.GetSignal(messageType) == signal)
            {
                ServerCommandModel.UnregisterSignal(messageType);
            }
        }

        private void ExecuteServerCommand(Type commandType, byte[] payload)
        {
            ICommand command = (ICommand)Activator.CreateInstance(commandType);
            Command strangeCommand = command as Command;
            if (strangeCommand != null)
            {
                strangeCommand.injectionBinder = injectionBinder;
                strangeCommand.commandBinder = commandBinder;
                strangeCommand.contextView = contextView;
            }
            ((InjectionBinder)injectionBinder).Inject(command, new List<(Type, object)> { (typeof(byte[]), payload) });
            command.Execute();
        }
    }
}
