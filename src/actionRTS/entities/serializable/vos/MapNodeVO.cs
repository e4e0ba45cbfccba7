using System;
using com.elroria.gameEntity.vos.balancing.maps;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// Base of the objects placed on a map: the balancing item (XmlId), the object's id on the map
	/// and its tile.
	/// </summary>
	[Serializable]
	public class MapNodeVO : IMapNodeVO
	{
		public MapNodeVO()
		{
		}

		public MapNodeVO(IMapNodeVO original)
		{
			MapObjectId = original.MapObjectId;
			XmlId = original.XmlId;
			Row = original.Row;
			Col = original.Col;
		}

		[field: SerializeField]
		public int MapObjectId { get; set; }

		[field: SerializeField]
		public int XmlId { get; set; }

		[field: SerializeField]
		public int Row { get; set; }

		[field: SerializeField]
		public int Col { get; set; }
	}
}
