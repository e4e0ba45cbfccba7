namespace SilentOrbit.ProtocolBuffers
{
    /// <summary>
    /// A request or reply that carries the request id pairing a reply with the request it answers
    /// (0 for messages the server pushes on its own).
    /// </summary>
    public interface IServerParam
    {
        int RequestId { get; set; }
    }
}
