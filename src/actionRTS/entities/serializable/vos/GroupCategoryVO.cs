/*
 * Holds a category group in a form Unity can serialize: the copy constructor turns every
 * ICategoryVO into a CategoryVO through CopyCategory and copies the remaining scalar fields.
 * InventoryVO also calls CopyCategory, so plain categories and grouped categories are copied the
 * same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.gameEntity.vos.balancing.entities;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// A group of categories that share one limit, plus the items an id mask selects.
	/// </summary>
	[Serializable]
	public class GroupCategoryVO : IGroupCategoryVO
	{
		/// <summary>
		/// Public so that Unity serializes it; Categories reads from this list.
		/// </summary>
		public List<CategoryVO> _categories = new List<CategoryVO>();

		[SerializeField]
		private int idMaskId;

		[SerializeField]
		private int maxLimitFromPropertyId;

		[SerializeField]
		private string maxLimitFromPropertyName;

		[SerializeField]
		private string name;

		[SerializeField]
		private string limits;

		public GroupCategoryVO()
		{
		}

		public GroupCategoryVO(IGroupCategoryVO original)
		{
			// Read once into a local, so the original's getter runs only once for the whole loop.
			List<ICategoryVO> categories = original.Categories;
			for (int i = 0; i < categories.Count; i++)
			{
				_categories.Add(CopyCategory(categories[i]));
			}
			IdMaskID = original.IdMaskID;
			MaxLimitFromPropertyID = original.MaxLimitFromPropertyID;
			MaxLimitFromPropertyName = original.MaxLimitFromPropertyName;
			Name = original.Name;
			Limits = original.Limits;
		}

		/// <summary>
		/// Only these five values are carried over to the new CategoryVO. The method is internal,
		/// so code outside this assembly cannot call it.
		/// </summary>
		internal static CategoryVO CopyCategory(ICategoryVO original)
		{
			return new CategoryVO
			{
				ItemId = original.ItemId,
				PropertyName = original.PropertyName,
				Limits = original.Limits,
				MaxLimitFromPropertyID = original.MaxLimitFromPropertyID,
				MaxLimitFromPropertyName = original.MaxLimitFromPropertyName
			};
		}

		public int IdMaskID
		{
			get { return idMaskId; }
			set { idMaskId = value; }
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

		/// <summary>
		/// Returns a new list each call; changes must be made on _categories.
		/// </summary>
		public List<ICategoryVO> Categories
		{
			get { return _categories.Cast<ICategoryVO>().ToList(); }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Limits is kept as the raw string; nothing here parses it.
		/// </summary>
		public string Limits
		{
			get { return limits; }
			set { limits = value; }
		}
	}
}
