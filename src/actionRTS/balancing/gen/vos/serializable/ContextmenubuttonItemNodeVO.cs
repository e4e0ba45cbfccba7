/*
 * Describes a context menu button: a type string, an int position, an asset name and a keep-open
 * flag, in Unity-serialized private fields behind plain properties. The copy constructor takes all
 * four from any IContextmenubuttonItemNodeVO after the base constructor runs.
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
	/// ContextmenubuttonItemNodeVO
	/// </summary>
	[System.Serializable]
	public class ContextmenubuttonItemNodeVO : ItemNodeVO, IItemNodeVO, IContextmenubuttonItemNodeVO, IAssetNameRefVO
	{
	

		[SerializeField]
		string type;


		[SerializeField]
		int position;


		[SerializeField]
		string assetName;


		[SerializeField]
		bool keepOpen;
	
		// constructor

		public ContextmenubuttonItemNodeVO()
		{
#region default values
			// False is also the bool default, so this only spells out that an empty-built button
			// starts with KeepOpen off, while Type and AssetName start null and Position starts at
			// 0.
			KeepOpen = false;
#endregion default values
		}

		public ContextmenubuttonItemNodeVO(IContextmenubuttonItemNodeVO original) : base(original)
		{
			Type = original.Type;
			Position = original.Position;
			AssetName = original.AssetName;
			KeepOpen = original.KeepOpen;
		}
	
		#region IContextmenubuttonItemNodeVO

		public string Type
		{
			get { return type; }
			set { type = value; }
		}

		public int Position
		{
			get { return position; }
			set { position = value; }
		}

		public string AssetName
		{
			get { return assetName; }
			set { assetName = value; }
		}

		public bool KeepOpen
		{
			get { return keepOpen; }
			set { keepOpen = value; }
		}

		#endregion
	
	}

	
}
