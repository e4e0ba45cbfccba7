/*
 * Describes one floating number: its type, icon, world target position, value, bonus value and an
 * extra offset that the constructor sets to zero.
 */
using com.elroria.actionRTS.commons.constants;

using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class FloatingNumberVO {
		public FloatingNumberType Type {
			get;
			set;
		}

		public FloatingNumberIcon Icon {
			get;
			set;
		}

		public Vector3 TargetPosition {
			get;
			set;
		}

		public double Value {
			get;
			set;
		}

		public double BonusValue {
			get;
			set;
		}

		public int AdditionalOffset {
			get;
			set;
		}

		public FloatingNumberVO() {
			AdditionalOffset = 0;
		}

		/// <summary>
		/// Builds a one-line text of all members, for example "Type: X | Icon: Y | Value: 5 |
		/// BonusValue: 0 | Position: (...) | Offset: 0".
		/// </summary>
		public override string ToString() {
			return "Type: " + Type + " | Icon: " + Icon + " | Value: " + Value + " | BonusValue: " + BonusValue + " | Position: " + TargetPosition + " | Offset: " + AdditionalOffset;
		}
	}	
}
