/*
 * Sends one outgoing server request: the injected command type is cast to an integer ID, the
 * injected protobuf message is serialized with ToBytes, and both go to the injected
 * DallaBex.Request after a network log line.
 */
using System;
using Core;
using LitJson;
using com.elroria.actionRTS.dao;
using SilentOrbit.ProtocolBuffers;
using strange.extensions.command.impl;
using Core.Attributes;
using log4net;
using Gen.Com.Elroria.Rts.Commands.Data;
using com.elroria.ggLog;
using com.elroria.dallaBex;
using log4net.Repository.Hierarchy;

namespace Extensions.External.DallaBex.messageHandling.controller.commands
{
	public class SendServerMessageCommand : Command
	{
		[Inject]
		public DataNetworkCommandNetwork.DataNetworkCommandType PayloadCommandType { get; set; }
		
		[Inject]
		public IProtoBuf PayloadProtoBuf { get; set; }

		[Inject]
		public IDallaBex DallaBex { get; set; }

		public override void Execute()
		{
			int cmd = (int)PayloadCommandType;
			String dataType = PayloadProtoBuf.ToString();
			// Only the text after the last dot is logged, e.g. "Gen.X.Foo" logs as "Foo"; with no
			// dot the whole ToString text is used.
			int lastDot = dataType.LastIndexOf('.');
			if (lastDot >= 0)
				dataType = dataType.Substring(lastDot + 1);
			GGLog.Log("Sending Request <" + dataType + ">", LogMessageType.Network);
			DallaBex.Request(cmd, PayloadProtoBuf.ToBytes());
		}
	}
}
