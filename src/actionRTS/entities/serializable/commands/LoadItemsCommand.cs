/*
 * Loads the "Items" asset asynchronously and stores its version info, item nodes and id mask nodes
 * in the BalancingModel. Execute retains the command so it outlives the call, and the callback
 * releases it whether loading fails or finishes.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.vos.serializable;
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.fileLoading.delegates;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.gameEntity.vos.balancing.masks;
using com.elroria.ggLog;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.entities.serializable.commands
{
	/// <summary>
	/// This class is responsible to load, parse and store the serializable items.
	/// </summary>
	public class LoadItemsCommand:Command
	{
		private const string fileName = "Items";
		
		[Inject]
		public BalancingModel BalancingModel { get; set; }
		
		public override void Execute()
		{
			Retain();

			AssetProvider.Instance.GetAsset<ItemsVO>(fileName, LoadSerializableItemsVo);
		}

		private void LoadSerializableItemsVo(ItemsVO itemsVo)
		{
			if (itemsVo == null)
			{
				GGLog.Log("Failed miserably to load the items file", LogMessageType.Balancing);
				Release();
				return;
			}

			// The version info is set before the log line reads it. A null asset returns earlier,
			// so this point is reached only with a loaded asset.
			BalancingModel.VersionInfoVO = itemsVo.VersionInfo;
			GGLog.Log("Balancing Version being used: " + BalancingModel.VersionInfoVO.Version, LogMessageType.Balancing);

			// Items are added before masks, each list entry by entry in its original order.
			AddItemVOs(itemsVo.GetAllItemNodeVOs());
			AddMaskVOs(itemsVo.Idmasks);
			Release();
		}

		private void AddItemVOs(IList<IItemNodeVO> vos)
		{
			int count = vos.Count;
			for (int i = 0; i < count; i++)
			{
				IItemNodeVO vo = vos[i];
				BalancingModel.AddItemVO(vo);
			}
		}

		private void AddMaskVOs(IList<IMaskItemNodeVO> vos)
		{
			int count = vos.Count;
			for (int i = 0; i < count; i++)
			{
				IMaskItemNodeVO vo = vos[i];
				BalancingModel.AddMaskVO(vo);
			}
		}
	}
}
