/*
 * Protocol-buffer request that carries only a settable Store string.
 */
using SilentOrbit.ProtocolBuffers;

namespace Core.Payment
{
	public interface IOTLRequest : IProtoBuf
	{
		string Store { get; set; }
	}
}
