/*
 * An alliance right entry that adds no data of its own; both constructors defer entirely to
 * ItemNodeVO, so a copy holds only what the base constructor takes from the source.
 */
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.gameEntity.vos.balancing.items;
using System;
using UnityEngine;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
	/// <summary>
	/// AlliancerightItemNodeVO
	/// </summary>
	[System.Serializable]
	public class AlliancerightItemNodeVO : ItemNodeVO, IItemNodeVO, IAlliancerightItemNodeVO
	{
	
		// constructor

		public AlliancerightItemNodeVO()
		{
		}

		public AlliancerightItemNodeVO(IAlliancerightItemNodeVO original) : base(original)
		{
		}
	
	}

	
}
