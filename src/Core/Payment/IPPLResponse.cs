/*
 * Protocol-buffer response with an integer ErrorCode and the package list as JSON text.
 */
using SilentOrbit.ProtocolBuffers;

namespace Core.Payment
{
	public interface IPPLResponse : IProtoBuf
	{
		int ErrorCode { get; }

		string PackageListJson { get; }
	}
}
