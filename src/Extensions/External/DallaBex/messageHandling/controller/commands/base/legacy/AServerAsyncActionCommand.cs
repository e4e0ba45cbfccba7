/*
 * Handles a message pushed by the server. After injection, DeserializeProtoObject builds a
 * TProtobuf and fills it from the injected byte array Obj. Execute then logs any non-OK status
 * code and dispatches the message's entity updates before or after the subclass's HandleResponse,
 * according to EntityUpdatesHandlingStrategy. HandleUpdatesFinished receives the dispatched list,
 * or null when nothing was dispatched.
 */
namespace Extensions.External.DallaBex.messageHandling.controller.commands.@base.legacy {
	using System.Collections.Generic;
	using System.Reflection;
	using Gen.Com.Elroria.Rts.Commands.Data;
	using Gen.Com.Elroria.Warlands.Protocol.Data;
	using com.elroria.actionRTS.contexts.main.controller.commands.network.factories;
	using com.elroria.actionRTS.contexts.main.controller.enums;
	using com.elroria.actionRTS.entities.signals;
	using com.elroria.ggLog;
	using SilentOrbit.ProtocolBuffers;
	using strange.extensions.command.impl;
	
	public abstract class AServerAsyncActionCommand<TProtobuf> : Command where TProtobuf : new() {
		[Inject]
		public byte[] Obj { get; set; }

		[Inject]
		public GameEntityUpdateEntitiesSignal UpdateGameEntitiesResponseSignal { get; set; }

		[Inject]
		public ExternalLogFactory ExternalLogFactory { get; set; }

		protected TProtobuf MessageObject { get; set; }

		protected virtual EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy {
			get { return EntityUpdatesHandlingStrategy.PreProcess; }
		}

		public sealed override void Execute() {
			// Error logging runs first, whatever the update strategy.
			this.ShowErrors();

			if(this.EntityUpdatesHandlingStrategy == EntityUpdatesHandlingStrategy.PreProcess) {
				this.HandleUpdates();
			}

			this.HandleResponse();

			if(this.EntityUpdatesHandlingStrategy == EntityUpdatesHandlingStrategy.PostProcess) {
				this.HandleUpdates();
			}
		}

		private void HandleUpdates() {
			// Reflection on the runtime type: a message with no EntityUpdates property, a null
			// list or an empty one skips the dispatch.
			PropertyInfo prop = this.MessageObject.GetType().GetProperty("EntityUpdates");
			if(prop != null) {
				List<DataEntityUpdateNetwork> updates = prop.GetGetMethod().Invoke(this.MessageObject, null) as List<DataEntityUpdateNetwork>;
				if(updates != null) {
					if(updates.Count > 0) {
						this.UpdateGameEntitiesResponseSignal.Dispatch(updates);
						// HandleUpdatesFinished is called once, with the update list here or with
						// null below.
						this.HandleUpdatesFinished(updates);
						return;
					}
				}
			}

			this.HandleUpdatesFinished(null);
		}

		/// <summary>
		/// Hook for subclasses; receives null when no updates were dispatched.
		/// </summary>
		protected virtual void HandleUpdatesFinished(List<DataEntityUpdateNetwork> entityUpdates) {
		}

		protected void ShowErrors() {
			// Only a StatusCode value of type DataStatusCodeNetwork that is not OK produces a log
			// entry; a missing property or null value is ignored.
			PropertyInfo prop = this.MessageObject.GetType().GetProperty("StatusCode");
			if(prop != null) {
				DataStatusCodeNetwork value = prop.GetGetMethod().Invoke(this.MessageObject, null) as DataStatusCodeNetwork;
				string className = prop.DeclaringType.ToString();

				if(value != null && value.Value != DataStatusCodeNetwork.StatusCodeType.StatusCodeType_OK) {
					// The factory may return null, in which case nothing is logged.
					com.elroria.externalLogging.vos.ExtLogVO extLogVO = this.ExternalLogFactory.CreateServerErrorLog(value.Value, className);
					if(extLogVO != null) {
						GGLog.LogToSplunk(extLogVO);
					}
				}
			}
		}

		public abstract void HandleResponse();

		[PostConstruct]
		public void DeserializeProtoObject() {
			// default(TProtobuf) is null only for reference types, which are created with new(); a
			// value type keeps its default value.
			MessageObject = default(TProtobuf) == null ? new TProtobuf() : default(TProtobuf);

			IProtoBuf proto = MessageObject as IProtoBuf;
			// The returned object is ignored, so MessageObject is used as ToObject fills it in
			// place.
			proto.ToObject(this.Obj);
		}
	}
}
