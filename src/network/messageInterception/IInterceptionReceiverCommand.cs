using com.elroria.network.messageInterception.enums;
using SilentOrbit.ProtocolBuffers;

namespace com.elroria.network.messageInterception
{
    /// <summary>
    /// A command waiting for the reply to a request it sent, registered under the request id in
    /// ServerMessageInterceptionModel. It is called back once: with the reply, or with null on a
    /// disconnect or timeout.
    /// </summary>
    public interface IInterceptionReceiverCommand
    {
        void InterceptionCallback(ServerMessageInterceptionStatus status, IProtoBuf response);

        /// <summary>
        /// Whether a reply carrying this command's request id is of the type it waits for.
        /// </summary>
        bool IsTheExpectedResponseType(IProtoBuf protobufResponse);
    }
}
