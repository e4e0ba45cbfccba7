/*
 * Serializable holder for a category entry: an item id, a property name, a limits string, and the
 * property that supplies the maximum limit, given by both id and name. Each property reads and
 * writes its matching private field with no checks or conversion.
 */
using System;
using com.elroria.gameEntity.vos.balancing.entities;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	[Serializable]
	public class CategoryVO : ICategoryVO
	{
		[SerializeField]
		private int itemId;
		
		[SerializeField]
		private string propertyName;
		
		[SerializeField]
		private string limits;
		
		[SerializeField]
		private int maxLimitFromPropertyId;
		
		[SerializeField]
		private string maxLimitFromPropertyName;

		public CategoryVO()
		{
		}
		
		public int ItemId
		{
			get { return itemId; }
			set { itemId = value; }
		}

		public string PropertyName
		{
			get { return propertyName; }
			set { propertyName = value; }
		}

		public string Limits
		{
			get { return limits; }
			set { limits = value; }
		}

		public int MaxLimitFromPropertyID
		{
			get { return maxLimitFromPropertyId; }
			set { maxLimitFromPropertyId = value; }
		}

		public string MaxLimitFromPropertyName
		{
			get { return maxLimitFromPropertyName; }
			set { maxLimitFromPropertyName = value; }
		}
	}
}
