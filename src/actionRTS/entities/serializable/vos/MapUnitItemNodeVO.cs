using System;
using com.elroria.actionRTS.entities.commons.vos;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// A unit placed on a map.
	/// </summary>
	[Serializable]
	public class MapUnitItemNodeVO : MapNodeVO, IMapUnitItemNodeVO
	{
		public MapUnitItemNodeVO()
		{
		}

		public MapUnitItemNodeVO(IMapUnitItemNodeVO original) : base(original)
		{
		}
	}
}
