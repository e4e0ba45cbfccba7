/*
 * Describes a context menu definition: an XmlId plus a list of ContextdefinitionstateItemNodeVO
 * states. The states sit in a public list field Unity serializes. The copy constructor rebuilds
 * each state from any IContextmenudefinitionItemNodeVO as a new object, keeping the order, then
 * copies XmlId.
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
	/// ContextmenudefinitionItemNodeVO
	/// </summary>
	[System.Serializable]
	public class ContextmenudefinitionItemNodeVO : ItemNodeVO, IItemNodeVO, IContextmenudefinitionItemNodeVO
	{
	
		public List<ContextdefinitionstateItemNodeVO> _contextdefinitionstates = new List<ContextdefinitionstateItemNodeVO>();


		[SerializeField]
		int xmlId;
	
		// constructor

		public ContextmenudefinitionItemNodeVO()
		{
		}

		public ContextmenudefinitionItemNodeVO(IContextmenudefinitionItemNodeVO original) : base(original)
		{
			for (int i = 0; i < original.Contextdefinitionstates.Count; i++)
			{
				_contextdefinitionstates.Add( new ContextdefinitionstateItemNodeVO( original.Contextdefinitionstates[i] ) );
			}
			XmlId = original.XmlId;
		}
	
		#region IContextmenudefinitionItemNodeVO

		public List<IContextdefinitionstateItemNodeVO> Contextdefinitionstates
		{
			// Returns a new list per read, but the state objects inside are the ones held in
			// _contextdefinitionstates, so changing a state's properties does change this
			// definition.
			get { return _contextdefinitionstates.Cast< IContextdefinitionstateItemNodeVO >().ToList(); }
		}

		public int XmlId
		{
			get { return xmlId; }
			set { xmlId = value; }
		}

		#endregion
	
	}

	
}
