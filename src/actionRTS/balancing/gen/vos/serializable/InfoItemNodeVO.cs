/*
 * Stores an item node's integer XML id and double value in Unity-serialized private fields behind
 * plain get/set properties; the copy constructor hands the source to the base constructor, then
 * copies both values.
 */
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.gameEntity.vos.balancing.items;
using UnityEngine;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
	[System.Serializable]
	public class InfoItemNodeVO : ItemNodeVO, IItemNodeVO, IInfoItemNodeVO
	{
		/// <summary>
		/// Marked for Unity serialization although private.
		/// </summary>
		[SerializeField]
		private int xmlId;

		[SerializeField]
		private double value;

		/// <summary>
		/// Leaves xmlId and value at zero.
		/// </summary>
		public InfoItemNodeVO()
		{
		}

		public InfoItemNodeVO(IInfoItemNodeVO original) : base(original)
		{
			this.XmlId = original.XmlId;
			this.Value = original.Value;
		}

		public int XmlId
		{
			get
			{
				return this.xmlId;
			}
			set
			{
				this.xmlId = value;
			}
		}

		public double Value
		{
			get
			{
				return this.value;
			}
			set
			{
				this.value = value;
			}
		}
	}
}
