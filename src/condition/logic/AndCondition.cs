using System.Collections.Generic;

namespace com.elroria.condition.logic
{
	/// <summary>
	/// Logical AND over child conditions. An empty or null list counts as unsatisfied.
	/// </summary>
	public class AndCondition : ICondition, ILogicalCondition
	{
		public AndCondition()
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
				// Every child is evaluated, with no short-circuit, so side effects in children
				// always run.
				for (int index = 0; index < Conditions.Count; index++)
				{
					satisfied &= Conditions[index].IsSatisfied();
				}
			}

			return satisfied;
		}
		#endregion ICondition implementation
	}
}
