using System.Collections.Generic;

namespace com.elroria.condition.logic
{
	/// <summary>
	/// Logical OR over child conditions. An empty or null list gives false.
	/// </summary>
	public class OrCondition : ICondition, ILogicalCondition
	{
		public OrCondition()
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
			bool satisfied = false;

			if (Conditions != null)
			{
				for (int index = 0; index < Conditions.Count; index++)
				{
					// Every child is still evaluated after one is true.
					satisfied |= Conditions[index].IsSatisfied();
				}
			}
			return satisfied;
		}
		#endregion ICondition implementation
	}
}
