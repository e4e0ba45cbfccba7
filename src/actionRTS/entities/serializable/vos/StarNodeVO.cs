/*
 * One star's conditions in serializable form: the copy constructor turns each IConditionNodeVO
 * into a ConditionNodeVO and keeps their order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.entities.commons.vos;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// The conditions that earn one star.
	/// </summary>
	[Serializable]
	public class StarNodeVO : IStarNodeVO
	{
		public List<ConditionNodeVO> _conditions = new List<ConditionNodeVO>();

		public StarNodeVO()
		{
		}

		public StarNodeVO(IStarNodeVO original)
		{
			List<IConditionNodeVO> conditions = original.Conditions;
			for (int i = 0; i < conditions.Count; i++)
			{
				_conditions.Add(new ConditionNodeVO(conditions[i]));
			}
		}

		/// <summary>
		/// Returns a new list on each read, so changes to the star's conditions go through
		/// _conditions instead.
		/// </summary>
		public List<IConditionNodeVO> Conditions
		{
			get { return _conditions.Cast<IConditionNodeVO>().ToList(); }
		}
	}
}
