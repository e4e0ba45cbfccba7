/*
 * Converts balancing strings to enum values; a string that names no member is logged as an error
 * and a default is returned.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.ggLog;
using System;

namespace com.elroria.actionRTS.entities.utils
{
	/// <summary>
	/// Helper function to convert all kind of string enum values into an actual enum type
	/// </summary>
	public static class StringEnumConverter
	{
		public static SagaMapLevelType SagaMapLevelTypeFrom(string str)
		{
			// Enum.IsDefined is case-sensitive, so the first letter is upper-cased before the
			// check and "normal" becomes "Normal". The rest of the string is left as it is.
			str = str.Substring(0,1).ToUpper() + str.Substring(1);

			if(Enum.IsDefined(typeof(SagaMapLevelType), str))
			{
				return (SagaMapLevelType)Enum.Parse(typeof(SagaMapLevelType), str, true);
			}
			else
			{	
				GGLog.LogError("Unknown SagaMapLevelType: " + str, LogMessageType.Balancing);
				return SagaMapLevelType.Normal;
			}
		}

		public static BattleDifficulty BattleDifficultyFromString(string str)
		{
			// The whole string is upper-cased, so "normal" matches NORMAL.
			if(Enum.IsDefined(typeof(BattleDifficulty), str.ToUpper()))
			{
				return (BattleDifficulty)Enum.Parse(typeof(BattleDifficulty), str.ToUpper(), true);
			}
			else
			{	
				GGLog.LogError("Unknown BattleDifficulty: " + str, LogMessageType.Balancing);
				return BattleDifficulty.NORMAL;
			}
		}
	}
}
