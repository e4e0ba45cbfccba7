/*
 * Base for commands that process a server message given as raw bytes, not as the answer to a
 * pending request. After injection, the PostConstruct step deserializes the bytes into a new
 * TProtobuf. Execute then works on that object: it logs a non-OK status code, dispatches entity
 * updates before or after the subclass's HandleResponse according to the strategy, and calls
 * HandleResponse. Execute does not retain the command, so all handling happens within that one
 * call.
 */
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using SilentOrbit.ProtocolBuffers;
using strange.extensions.command.impl;
using UnityEngine;
using com.elroria.actionRTS.entities.signals;
using System.Collections.Generic;
using System.Reflection;
using com.elroria.actionRTS.contexts.main.controller.commands.network.factories;
using com.elroria.externalLogging.vos;
using com.elroria.ggLog;
using com.elroria.actionRTS.contexts.main.controller.enums;

namespace com.elroria.network.messageHandling.controller.commands
{
    public abstract class AServerAsyncActionCommand<TProtobuf> : Command
        where TProtobuf : new()
    {
        /// <summary>
        /// Raw message bytes. They are read only once, in DeserializeProtoObject.
        /// </summary>
        [Inject]
        public byte[] Obj { get; set; }

        protected TProtobuf MessageObject { get; set; }

        [Inject]
        public GameEntityUpdateEntitiesSignal UpdateGameEntitiesResponseSignal { get; set; }

        [Inject]
        public ExternalLogFactory ExternalLogFactory { get; set; }

        protected virtual EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy
        {
            get { return EntityUpdatesHandlingStrategy.PreProcess; }
        }

        public sealed override void Execute()
        {
            ShowErrors();

            if (EntityUpdatesHandlingStrategy == EntityUpdatesHandlingStrategy.PreProcess)
            {
                HandleUpdates();
            }

            HandleResponse();

            if (EntityUpdatesHandlingStrategy == EntityUpdatesHandlingStrategy.PostProcess)
            {
                HandleUpdates();
            }
        }

        public abstract void HandleResponse();

        /// <summary>
        /// There is no null check here because MessageObject is set during PostConstruct.
        /// HandleUpdatesFinished runs once, with the dispatched non-empty list or with null.
        /// </summary>
        private void HandleUpdates()
        {
            PropertyInfo prop = MessageObject.GetType().GetProperty("EntityUpdates");

            if (prop != null)
            {
                List<DataEntityUpdateNetwork> updates = prop.GetGetMethod().Invoke(MessageObject, null) as List<DataEntityUpdateNetwork>;
                if (updates != null && updates.Count > 0)
                {
                    this.UpdateGameEntitiesResponseSignal.Dispatch(updates);
                    HandleUpdatesFinished(updates);
                    return;
                }
            }
            HandleUpdatesFinished(null);
        }

        protected virtual void HandleUpdatesFinished(List<DataEntityUpdateNetwork> entityUpdates)
        { }

        /// <summary>
        /// Reads StatusCode through reflection. A non-OK value becomes an external log entry built
        /// from the status and the full name of the type declaring the property. That entry is
        /// logged only if the factory returns one. Messages with no StatusCode property, or a null
        /// value, log nothing.
        /// </summary>
        protected void ShowErrors()
        {
            PropertyInfo prop = MessageObject.GetType().GetProperty("StatusCode");

            if (prop != null)
            {
                DataStatusCodeNetwork statusCode = prop.GetGetMethod().Invoke(MessageObject, null) as DataStatusCodeNetwork;
                string classname = prop.DeclaringType.ToString();

                if (statusCode != null && statusCode.Value != DataStatusCodeNetwork.DataStatusCodeType.OK)
                {
                    ExtLogVO log = ExternalLogFactory.CreateServerErrorLog(statusCode.Value, classname);

                    if (log != null)
                    {
                        GGLog.Log(log, LogMessageType.Network);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after injection, so Obj is already set. TProtobuf must implement IProtoBuf;
        /// otherwise tempProto is null and the ToObject call throws.
        /// </summary>
        [PostConstruct]
        public void DeserializeProtoObject()
        {
            this.MessageObject = new TProtobuf();
            IProtoBuf tempProto = MessageObject as IProtoBuf;
            tempProto.ToObject(this.Obj);
        }
    }
}
