/*
 * Holds the three condition lists of a map as serializable copies: each win and each lose becomes
 * a ConditionNodeVO and each star a StarNodeVO, which in turn copies its own conditions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.entities.commons.vos;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// The win, lose and star conditions of a map.
	/// </summary>
	[Serializable]
	public class MapConditionsNodeVO : IMapConditionsNodeVO
	{
		public List<ConditionNodeVO> _wins = new List<ConditionNodeVO>();
		public List<ConditionNodeVO> _loses = new List<ConditionNodeVO>();
		public List<StarNodeVO> _stars = new List<StarNodeVO>();

		public MapConditionsNodeVO()
		{
		}

		public MapConditionsNodeVO(IMapConditionsNodeVO original)
		{
			// Each list is replaced with a new one; a null Wins, Loses or Stars on the original
			// makes Select throw.
			_wins = original.Wins.Select(c => new ConditionNodeVO(c)).ToList();
			_loses = original.Loses.Select(c => new ConditionNodeVO(c)).ToList();
			_stars = original.Stars.Select(s => new StarNodeVO(s)).ToList();
		}

		public List<IConditionNodeVO> Wins
		{
			get { return _wins.Cast<IConditionNodeVO>().ToList(); }
		}

		public List<IConditionNodeVO> Loses
		{
			get { return _loses.Cast<IConditionNodeVO>().ToList(); }
		}

		public List<IStarNodeVO> Stars
		{
			get { return _stars.Cast<IStarNodeVO>().ToList(); }
		}
	}
}
