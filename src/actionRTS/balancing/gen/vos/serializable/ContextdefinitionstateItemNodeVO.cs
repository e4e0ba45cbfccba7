/*
 * Describes one state of a context menu definition: a state string, a button id and an asset name,
 * and is the element type of ContextmenudefinitionItemNodeVO's state list. Nothing is seeded when
 * it is built empty, so the strings start null and ButtonId starts at 0. The copy constructor
 * takes all three from any IContextdefinitionstateItemNodeVO.
 */
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.actionRTS.entities.commons.vos;
using System;
using UnityEngine;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
	/// <summary>
	/// ContextdefinitionstateItemNodeVO
	/// </summary>
	[System.Serializable]
	public class ContextdefinitionstateItemNodeVO : ItemNodeVO, IItemNodeVO, IContextdefinitionstateItemNodeVO, IAssetNameRefVO
	{
	

		[SerializeField]
		string state;


		[SerializeField]
		int buttonId;


		[SerializeField]
		string assetName;
	
		// constructor

		public ContextdefinitionstateItemNodeVO()
		{
		}

		public ContextdefinitionstateItemNodeVO(IContextdefinitionstateItemNodeVO original) : base(original)
		{
			State = original.State;
			ButtonId = original.ButtonId;
			AssetName = original.AssetName;
		}
	
		#region IContextdefinitionstateItemNodeVO

		public string State
		{
			get { return state; }
			set { state = value; }
		}

		public int ButtonId
		{
			get { return buttonId; }
			set { buttonId = value; }
		}

		public string AssetName
		{
			get { return assetName; }
			set { assetName = value; }
		}

		#endregion
	
	}

	
}
