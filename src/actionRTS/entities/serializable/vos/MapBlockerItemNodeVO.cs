/*
 * Map blocker that adds rotation and height to the position and ids copied by MapNodeVO's
 * constructor.
 */
using System;
using com.elroria.actionRTS.entities.commons.vos;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// A blocker placed on a map.
	/// </summary>
	[Serializable]
	public class MapBlockerItemNodeVO : MapNodeVO, IMapBlockerItemNodeVO
	{
		public MapBlockerItemNodeVO()
		{
		}

		/// <summary>
		/// base(original) copies MapObjectId, XmlId, Row and Col before Rot and Height are set.
		/// </summary>
		public MapBlockerItemNodeVO(IMapBlockerItemNodeVO original) : base(original)
		{
			Rot = original.Rot;
			Height = original.Height;
		}

		[field: SerializeField]
		public int Rot { get; set; }

		[field: SerializeField]
		public int Height { get; set; }
	}
}
