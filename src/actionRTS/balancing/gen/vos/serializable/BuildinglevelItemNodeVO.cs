/*
 * Describes one level of a building: rewards, infos, buffs and costs lists plus an asset name, the
 * building id, the level number, a building time, a required player level id, an unlock unit level
 * id and a max-level flag. The four lists are public fields Unity serializes without
 * [SerializeField], and the scalars sit in serialized private fields behind plain properties. The
 * copy constructor rebuilds every list element from any IBuildinglevelItemNodeVO, then copies the
 * scalars.
 */
using com.elroria.actionRTS.entities.serializable.vos;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.actionRTS.entities.commons.vos;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.elroria.actionRTS.balancing.gen.vos.serializable;

namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
	/// <summary>
	/// BuildinglevelItemNodeVO
	/// </summary>
	[System.Serializable]
	public class BuildinglevelItemNodeVO : ItemNodeVO, IItemNodeVO, IBuildinglevelItemNodeVO, IAssetNameRefVO
	{
	
		public List<RewardItemNodeVO> _rewards = new List<RewardItemNodeVO>();


		public List<InfoItemNodeVO> _infos = new List<InfoItemNodeVO>();


		public List<BuffNodeVO> _buffs = new List<BuffNodeVO>();


		public List<CostNodeVO> _costs = new List<CostNodeVO>();


		[SerializeField]
		string assetName;


		[SerializeField]
		int buildingId;


		[SerializeField]
		int level;


		[SerializeField]
		int buildingTime;


		[SerializeField]
		int requiredPlayerLevelId;


		[SerializeField]
		int unlockUnitLevelId;


		[SerializeField]
		bool isMaxLevel;
	
		// constructor

		public BuildinglevelItemNodeVO()
		{
#region default values
			// Both seeds equal the field defaults, so an empty-built level has a building time of
			// 0 and is not the max level, while the ids and Level stay 0 and AssetName null.
			BuildingTime = 0;
			IsMaxLevel = false;
#endregion default values
		}

		public BuildinglevelItemNodeVO(IBuildinglevelItemNodeVO original) : base(original)
		{
			// Each of the four source lists must be non-null. They are copied one after another in
			// the order rewards, infos, buffs, costs, and each keeps its source order with new
			// element objects.
			for (int i = 0; i < original.Rewards.Count; i++)
			{
				_rewards.Add( new RewardItemNodeVO( original.Rewards[i] ) );
			}
			for (int i = 0; i < original.Infos.Count; i++)
			{
				_infos.Add( new InfoItemNodeVO( original.Infos[i] ) );
			}
			for (int i = 0; i < original.Buffs.Count; i++)
			{
				_buffs.Add( new BuffNodeVO( original.Buffs[i] ) );
			}
			for (int i = 0; i < original.Costs.Count; i++)
			{
				_costs.Add( new CostNodeVO( original.Costs[i] ) );
			}
			AssetName = original.AssetName;
			BuildingId = original.BuildingId;
			Level = original.Level;
			BuildingTime = original.BuildingTime;
			RequiredPlayerLevelId = original.RequiredPlayerLevelId;
			UnlockUnitLevelId = original.UnlockUnitLevelId;
			IsMaxLevel = original.IsMaxLevel;
		}
	
		#region IBuildinglevelItemNodeVO

		public List<IRewardItemNodeVO> Rewards
		{
			// Like the other three list getters, this returns a new list on every read, so adding
			// to it does not reach _rewards.
			get { return _rewards.Cast< IRewardItemNodeVO >().ToList(); }
		}

		public List<IInfoItemNodeVO> Infos
		{
			get { return _infos.Cast< IInfoItemNodeVO >().ToList(); }
		}

		public List<IBuffNodeVO> Buffs
		{
			get { return _buffs.Cast< IBuffNodeVO >().ToList(); }
		}

		public List<ICostNodeVO> Costs
		{
			get { return _costs.Cast< ICostNodeVO >().ToList(); }
		}

		public string AssetName
		{
			get { return assetName; }
			set { assetName = value; }
		}

		public int BuildingId
		{
			get { return buildingId; }
			set { buildingId = value; }
		}

		public int Level
		{
			get { return level; }
			set { level = value; }
		}

		public int BuildingTime
		{
			get { return buildingTime; }
			set { buildingTime = value; }
		}

		public int RequiredPlayerLevelId
		{
			get { return requiredPlayerLevelId; }
			set { requiredPlayerLevelId = value; }
		}

		public int UnlockUnitLevelId
		{
			get { return unlockUnitLevelId; }
			set { unlockUnitLevelId = value; }
		}

		public bool IsMaxLevel
		{
			get { return isMaxLevel; }
			set { isMaxLevel = value; }
		}

		#endregion
	
	}

	
}
