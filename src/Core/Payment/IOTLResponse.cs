/*
 * Protocol-buffer response exposing a list of transaction strings.
 */
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;

namespace Core.Payment
{
	public interface IOTLResponse : IProtoBuf
	{
		List<string> Transactions { get; }
	}
}
