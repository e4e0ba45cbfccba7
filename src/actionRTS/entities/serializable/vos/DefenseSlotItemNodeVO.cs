using System;
using com.elroria.actionRTS.entities.commons.vos;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// A slot of a defense map with the object and auto defense it holds.
	/// </summary>
	[Serializable]
	public class DefenseSlotItemNodeVO : MapNodeVO, IDefenseSlotItemNodeVO
	{
		public DefenseSlotItemNodeVO()
		{
		}

		public DefenseSlotItemNodeVO(IDefenseSlotItemNodeVO original) : base(original)
		{
			Rot = original.Rot;
			Priority = original.Priority;
			MapObjectXmlId = original.MapObjectXmlId;
			AutoDefenseXmlId = original.AutoDefenseXmlId;
		}

		[field: SerializeField]
		public int Rot { get; set; }

		[field: SerializeField]
		public int Priority { get; set; }

		[field: SerializeField]
		public int MapObjectXmlId { get; set; }

		[field: SerializeField]
		public int AutoDefenseXmlId { get; set; }
	}
}
