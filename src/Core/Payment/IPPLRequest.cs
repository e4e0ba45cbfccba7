/*
 * Protocol-buffer request naming a Store and a PackageName.
 */
using SilentOrbit.ProtocolBuffers;

namespace Core.Payment
{
	public interface IPPLRequest : IProtoBuf
	{
		string Store { get; set; }

		string PackageName { get; set; }
	}
}
