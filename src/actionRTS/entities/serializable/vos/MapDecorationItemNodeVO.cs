/*
 * Map decoration: MapNodeVO's constructor copies the ids and tile, and this one adds the rotation,
 * in the same way as MapBuildingItemNodeVO.
 */
using System;
using com.elroria.actionRTS.entities.commons.vos;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// A decoration placed on a map.
	/// </summary>
	[Serializable]
	public class MapDecorationItemNodeVO : MapNodeVO, IMapDecorationItemNodeVO
	{
		public MapDecorationItemNodeVO()
		{
		}

		public MapDecorationItemNodeVO(IMapDecorationItemNodeVO original) : base(original)
		{
			Rot = original.Rot;
		}

		[field: SerializeField]
		public int Rot { get; set; }
	}
}
