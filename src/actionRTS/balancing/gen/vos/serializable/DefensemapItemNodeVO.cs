/*
 * Wraps a single int MapId as a serializable item node on top of ItemNodeVO; it stays 0 when built
 * empty, and the copy constructor takes it from any IDefensemapItemNodeVO after the base
 * constructor runs.
 */
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.gameEntity.vos.balancing.items;
using System;
using UnityEngine;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
	/// <summary>
	/// DefensemapItemNodeVO
	/// </summary>
	[System.Serializable]
	public class DefensemapItemNodeVO : ItemNodeVO, IItemNodeVO, IDefensemapItemNodeVO
	{
	

		[SerializeField]
		int mapId;
	
		// constructor

		public DefensemapItemNodeVO()
		{
		}

		public DefensemapItemNodeVO(IDefensemapItemNodeVO original) : base(original)
		{
			MapId = original.MapId;
		}
	
		#region IDefensemapItemNodeVO

		public int MapId
		{
			get { return mapId; }
			set { mapId = value; }
		}

		#endregion
	
	}

	
}
