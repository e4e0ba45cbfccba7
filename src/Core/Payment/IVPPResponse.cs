/*
 * Protocol-buffer response with an integer ResponseCode and a PHPResponse string.
 */
using SilentOrbit.ProtocolBuffers;

namespace Core.Payment
{
	public interface IVPPResponse : IProtoBuf
	{
		int ResponseCode { get; }

		string PHPResponse { get; }
	}
}
