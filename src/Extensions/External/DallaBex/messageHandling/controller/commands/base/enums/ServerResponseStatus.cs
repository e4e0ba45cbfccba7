/*
 * Holds a status as an integer and finds its name by reflection over the class's own public
 * constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Extensions.External.DallaBex.messageHandling.controller.commands.@base.enums
{
	public class ServerResponseStatus
	{
		public const Int32 None = 0;
		public const Int32 Ok = 1;
		public const Int32 UnmappedStatus = 2;

		public Int32 StatusValue;

		public override string ToString()
		{
			// ToString returns the name of a public constant whose value equals StatusValue, so 1
			// gives "Ok". It returns an empty string when no constant matches.
			Type t = GetType();
			var consts =
			from fi in t.GetFields(BindingFlags.Static | BindingFlags.Public)
			where fi.IsLiteral && !fi.IsInitOnly
			select fi;

			List<FieldInfo> list = consts.ToList();
			foreach (FieldInfo fieldInfo in list)
			{
				var constValue = (Int32)fieldInfo.GetValue(this);
				if (constValue == StatusValue)
				{
					string constName = fieldInfo.Name;
					return constName;
				}
			}

			return string.Empty;
		}
	}
}
