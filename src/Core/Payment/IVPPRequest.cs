/*
 * Protocol-buffer request with settable Store and Receipt strings.
 */
using SilentOrbit.ProtocolBuffers;

namespace Core.Payment
{
	public interface IVPPRequest : IProtoBuf
	{
		string Store { get; set; }

		string Receipt { get; set; }
	}
}
