/*
 * Declares a serializable enum whose only member, Attack, is 0.
 */
using System;
namespace com.elroria.actionRTS.balancing.gen.enums
{
	[Serializable]
	public enum ConsumableType
	{
		Attack =0		
	}
}
