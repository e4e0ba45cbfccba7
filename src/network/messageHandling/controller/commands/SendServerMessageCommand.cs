/*
 * Logs and sends one outgoing message. It converts the command type to its numeric ID, serializes
 * the protocol buffer to bytes and hands both to DallaBex.Request. Its injected command type and
 * protocol buffer match the two arguments of SendServerMessageSignal.
 */
using System;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using com.elroria.dallaBex;
using SilentOrbit.ProtocolBuffers;
using Gen.Com.Elroria.Rts.Commands.Data;
using com.elroria.ggLog;


namespace com.elroria.network.messageHandling.controller.commands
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
            Int32 payloadCommandId = (Int32)PayloadCommandType;
            string toLogProtoString = PayloadProtoBuf.ToString();
            // Only the text after the last dot is logged, so "A.B.RequestLogin" becomes
            // "RequestLogin". Text without a dot is logged whole.
            Int32 indexOfLastDot = toLogProtoString.LastIndexOf('.');
            
            if (indexOfLastDot >= 0)
            {
                toLogProtoString = toLogProtoString.Substring(indexOfLastDot+1);
            }
            
            GGLog.Log("Sending Request <" + toLogProtoString + ">", LogMessageType.Network);
            DallaBex.Request(payloadCommandId, PayloadProtoBuf.ToBytes());
        }
    }
}
