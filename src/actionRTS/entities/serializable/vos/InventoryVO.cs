/*
 * Serializable form of one inventory: the copy constructor copies plain categories with
 * GroupCategoryVO.CopyCategory and each group with the GroupCategoryVO copy constructor, so the
 * categories nested inside groups are copied too. Reads through GroupCategories and Categories
 * return new lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.gameEntity.vos.balancing.entities;
using UnityEngine;

namespace com.elroria.actionRTS.entities.serializable.vos
{
	/// <summary>
	/// The inventory definition of one entity type; Name is the entity type name.
	/// </summary>
	[Serializable]
	public class InventoryVO : IInventoryVO
	{
		/// <summary>
		/// Unity serializes these two public lists, and the interface getters cast from them.
		/// </summary>
		public List<CategoryVO> _categories = new List<CategoryVO>();
		public List<GroupCategoryVO> _groupCategories = new List<GroupCategoryVO>();

		[SerializeField]
		private int inventoryId;

		[SerializeField]
		private string name;

		public InventoryVO()
		{
		}

		public InventoryVO(IInventoryVO original)
		{
			List<ICategoryVO> categories = original.Categories;
			for (int i = 0; i < categories.Count; i++)
			{
				_categories.Add(GroupCategoryVO.CopyCategory(categories[i]));
			}
			List<IGroupCategoryVO> groups = original.GroupCategories;
			for (int i = 0; i < groups.Count; i++)
			{
				_groupCategories.Add(new GroupCategoryVO(groups[i]));
			}
			InventoryId = original.InventoryId;
			Name = original.Name;
		}

		public int InventoryId
		{
			get { return inventoryId; }
			set { inventoryId = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Cast does not copy the items. The list is new, but its entries are the stored
		/// GroupCategoryVO objects, so changing an entry changes this inventory.
		/// </summary>
		public List<IGroupCategoryVO> GroupCategories
		{
			get { return _groupCategories.Cast<IGroupCategoryVO>().ToList(); }
		}

		public List<ICategoryVO> Categories
		{
			get { return _categories.Cast<ICategoryVO>().ToList(); }
		}
	}
}
