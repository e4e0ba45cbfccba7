/*
 * Holds one alliance rank entry: an int Rank plus a list of RightItemNodeVO children, in fields
 * Unity can serialize. The copy constructor turns any IAlliancerankItemNodeVO into this concrete
 * type and rebuilds each right as a new RightItemNodeVO, keeping the source order.
 */
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
	/// <summary>
	/// AlliancerankItemNodeVO
	/// </summary>
	[System.Serializable]
	public class AlliancerankItemNodeVO : ItemNodeVO, IItemNodeVO, IAlliancerankItemNodeVO
	{
	
		public List<RightItemNodeVO> _rights = new List<RightItemNodeVO>();
	

		[SerializeField]
		int rank;
	
		// constructor

		public AlliancerankItemNodeVO()
		{
		}

		public AlliancerankItemNodeVO(IAlliancerankItemNodeVO original) : base(original)
		{
			for (int i = 0; i < original.Rights.Count; i++)
			{
				_rights.Add( new RightItemNodeVO( original.Rights[i] ) );
			}
			Rank = original.Rank;
		}
	
		#region IAlliancerankItemNodeVO

		public List<IRightItemNodeVO> Rights
		{
			// Returns a new list on every read, so adding to or removing from it leaves _rights
			// unchanged, while the right objects inside are shared with _rights.
			get { return _rights.Cast< IRightItemNodeVO >().ToList(); }
		}

		public int Rank
		{
			get { return rank; }
			set { rank = value; }
		}

		#endregion
	
	}

	
}
