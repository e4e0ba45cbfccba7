/*
 * Serializable copy of a cost that Unity can store in an asset: the copy constructor reads each
 * value through ICostNodeVO, and the properties wrap the private serialized fields.
 */
using System;
using com.elroria.gameEntity.vos.balancing.cost;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// One cost: Amount of the resource item ResourceId.
	/// </summary>
	[Serializable]
	public class CostNodeVO : ICostNodeVO
	{
		[SerializeField]
		private int resourceId;

		[SerializeField]
		private string type;

		[SerializeField]
		private long amount;

		public CostNodeVO()
		{
		}

		/// <summary>
		/// Field-for-field copy, so original must not be null.
		/// </summary>
		public CostNodeVO(ICostNodeVO original)
		{
			ResourceId = original.ResourceId;
			Type = original.Type;
			Amount = original.Amount;
		}

		public int ResourceId
		{
			get { return resourceId; }
			set { resourceId = value; }
		}

		public string Type
		{
			get { return type; }
			set { type = value; }
		}

		public long Amount
		{
			get { return amount; }
			set { amount = value; }
		}
	}
}
