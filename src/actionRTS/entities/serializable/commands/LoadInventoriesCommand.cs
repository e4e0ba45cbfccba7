/*
 * Loads the "Inventories" asset asynchronously and feeds each inventory definition into both the
 * BalancingModel and the inventory factory. Retain in Execute keeps the command alive until the
 * asset callback runs. That callback calls Release on both the failure path and the success path.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.fileLoading.delegates;
using com.elroria.gameEntity.entities.factories;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.vos.balancing.entities;
using com.elroria.ggLog;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.entities.serializable.commands
{
	/// <summary>
	/// This class is responsible to load, parse and store the serializable inventories.
	/// </summary>
	public class LoadInventoriesCommand:Command
	{
		private const string fileName = "Inventories";

		[Inject]
		public BalancingModel BalancingModel { get; set; }
		
		[Inject]
		public AInventoryFactory InventoryFactory { get; set; }

		public override void Execute()
		{
			Retain();
			AssetProvider.Instance.GetAsset<InventoriesVO>(fileName, GetSerializableInventoriesVo);
		}

		private void GetSerializableInventoriesVo(InventoriesVO pInventoriesVo)
		{
			if (pInventoriesVo == null)
			{
				GGLog.Log("Failed miserably to load the inventories file", LogMessageType.Balancing);
				// Without this Release the command would stay retained after a failed load.
				Release();
				return;
			}

			AddInventoryVOs(pInventoriesVo.Inventories);
			Release();
		}

		private void AddInventoryVOs(List<IInventoryVO> vos)
		{
			int count = vos.Count;
			for (int i = 0; i < count; i++)
			{
				IInventoryVO vo = vos[i];
				BalancingModel.AddInventoryVO(vo);
				// Definitions go to both stores in file order. The factory may skip one whose name
				// has no server type, while the model still receives it.
				InventoryFactory.AddInventoryDefinition(vo);
			}
		}
	}
}
