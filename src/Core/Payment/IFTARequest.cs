/*
 * Protocol-buffer message with settable Store and TransactionId strings.
 */
using SilentOrbit.ProtocolBuffers;

namespace Core.Payment
{
	public interface IFTARequest : IProtoBuf
	{
		string Store { get; set; }

		string TransactionId { get; set; }
	}
}
