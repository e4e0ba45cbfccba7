/*
 * Describes a defense slot: a type string, a columns by rows by height footprint and a list of
 * AllowedDefenseItemNodeVO entries. The list is a public field Unity serializes, and the rest sit
 * in serialized private fields. Built empty, the footprint is 1 by 1 by 1, Type is null and the
 * list is empty. The copy constructor rebuilds every allowed defense from any
 * IDefenseslotItemNodeVO and copies the scalars.
 */
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.gameEntity.vos.balancing.items;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
	/// <summary>
	/// DefenseslotItemNodeVO
	/// </summary>
	[System.Serializable]
	public class DefenseslotItemNodeVO : ItemNodeVO, IItemNodeVO, IDefenseslotItemNodeVO
	{
	
		public List<AllowedDefenseItemNodeVO> _alloweddefenses = new List<AllowedDefenseItemNodeVO>();


		[SerializeField]
		string type;


		[SerializeField]
		int columns;


		[SerializeField]
		int rows;


		[SerializeField]
		int height;
	
		// constructor

		public DefenseslotItemNodeVO()
		{
#region default values
			Columns = 1;
			Rows = 1;
			Height = 1;
#endregion default values
		}

		public DefenseslotItemNodeVO(IDefenseslotItemNodeVO original) : base(original)
		{
			for (int i = 0; i < original.Alloweddefenses.Count; i++)
			{
				_alloweddefenses.Add( new AllowedDefenseItemNodeVO( original.Alloweddefenses[i] ) );
			}
			Type = original.Type;
			Columns = original.Columns;
			Rows = original.Rows;
			Height = original.Height;
		}
	
		#region IDefenseslotItemNodeVO

		public List<IAllowedDefenseItemNodeVO> Alloweddefenses
		{
			// Returns a new list per read, so adding to it does not change _alloweddefenses; the
			// field itself must be edited to change the stored entries.
			get { return _alloweddefenses.Cast< IAllowedDefenseItemNodeVO >().ToList(); }
		}

		public string Type
		{
			get { return type; }
			set { type = value; }
		}

		public int Columns
		{
			get { return columns; }
			set { columns = value; }
		}

		public int Rows
		{
			get { return rows; }
			set { rows = value; }
		}

		public int Height
		{
			get { return height; }
			set { height = value; }
		}

		#endregion
	
	}

	
}
