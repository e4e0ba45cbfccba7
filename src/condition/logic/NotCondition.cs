using System.Collections.Generic;

namespace com.elroria.condition.logic
{
	/// <summary>
	/// True only when the list is non-empty and every child is false, which makes it NOR over the
	/// list.
	/// </summary>
	public class NotCondition : ICondition, ILogicalCondition
	{
		public NotCondition()
		{
			Conditions = new List<ICondition>();
		}


		#region ILogicalCondition implementation
		/// <summary>
		/// List of Conditions of this logical operator
		/// </summary>
		/// <value>The conditions</value>
		public List<ICondition> Conditions { get; set; }
		#endregion ILogicalCondition implementation


		#region ICondition implementation
		/// <summary>
		/// Boolean check for this Operator with restpect to the value of the condition
		/// </summary>
		/// <returns><c>true</c>, if satisfied <c>false</c> otherwise.</returns>
		public bool IsSatisfied()
		{
			// Empty Statement is always false!
			bool satisfied = ((Conditions != null) && (Conditions.Count > 0));

			if (Conditions != null)
			{
				for (int index = 0; index < Conditions.Count; index++)
				{
					// Every child is evaluated and none are skipped.
					satisfied &= !Conditions[index].IsSatisfied();
				}
			}

			return satisfied;
		}
		#endregion ICondition implementation
	}
}
