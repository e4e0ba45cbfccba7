using System;
using com.elroria.actionRTS.entities.commons.vos;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// A rating object placed on a map.
	/// </summary>
	[Serializable]
	public class MapRatingObjectItemNodeVO : MapNodeVO, IMapRatingObjectItemNodeVO
	{
		public MapRatingObjectItemNodeVO()
		{
		}

		public MapRatingObjectItemNodeVO(IMapRatingObjectItemNodeVO original) : base(original)
		{
		}
	}
}
