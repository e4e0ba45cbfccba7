/*
 * Wraps a single int XmlId as a serializable item node and is the element type of
 * DefenseslotItemNodeVO's allowed-defense list; the copy constructor lets the base copy its part,
 * then takes XmlId from the source.
 */
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.gameEntity.vos.balancing.items;
using System;
using UnityEngine;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
	/// <summary>
	/// AllowedDefenseItemNodeVO
	/// </summary>
	[System.Serializable]
	public class AllowedDefenseItemNodeVO : ItemNodeVO, IItemNodeVO, IAllowedDefenseItemNodeVO
	{
	

		/// <summary>
		/// Stays 0 after the default constructor, which seeds nothing.
		/// </summary>
		[SerializeField]
		int xmlId;
	
		// constructor

		public AllowedDefenseItemNodeVO()
		{
		}

		public AllowedDefenseItemNodeVO(IAllowedDefenseItemNodeVO original) : base(original)
		{
			XmlId = original.XmlId;
		}
	
		#region IAllowedDefenseItemNodeVO

		public int XmlId
		{
			get { return xmlId; }
			set { xmlId = value; }
		}

		#endregion
	
	}

	
}
