/*
 * Map building whose copy constructor lets MapNodeVO copy the ids and tile, then adds only the
 * rotation.
 */
using System;
using com.elroria.actionRTS.entities.commons.vos;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// A building placed on a map.
	/// </summary>
	[Serializable]
	public class MapBuildingItemNodeVO : MapNodeVO, IMapBuildingItemNodeVO
	{
		public MapBuildingItemNodeVO()
		{
		}

		public MapBuildingItemNodeVO(IMapBuildingItemNodeVO original) : base(original)
		{
			Rot = original.Rot;
		}

		/// <summary>
		/// The field: target puts SerializeField on the auto-property's backing field, so Unity
		/// serializes Rot.
		/// </summary>
		[field: SerializeField]
		public int Rot { get; set; }
	}
}
