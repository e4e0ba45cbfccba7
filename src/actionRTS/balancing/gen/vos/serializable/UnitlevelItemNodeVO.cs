/*
 * Holds one level of a unit: unit id, level number, asset name, required XP as a long, repair
 * time, and owned lists of buffs, costs and rewards. The copy constructor rebuilds each list
 * through the element type's copy constructor before copying the scalars. Each list property
 * returns a new interface-typed list over the stored elements, so list membership only changes
 * through the public backing fields.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
  using com.elroria.actionRTS.entities.serializable.vos;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using UnityEngine;

  [Serializable]
  public class UnitlevelItemNodeVO : ItemNodeVO, IUnitlevelItemNodeVO, com.elroria.actionRTS.entities.commons.vos.IAssetNameRefVO
  {

    /// <summary>
    /// Public, so Unity's serializer stores it. The Buffs property is only a read view built from
    /// this list.
    /// </summary>
    public List<BuffNodeVO> _buffs = new List<BuffNodeVO>();

    public List<CostNodeVO> _costs = new List<CostNodeVO>();

    public List<RewardItemNodeVO> _rewards = new List<RewardItemNodeVO>();

    [SerializeField]
    private string assetName;

    [SerializeField]
    private int unitId;

    [SerializeField]
    private int level;

    [SerializeField]
    private long requiredXp;

    [SerializeField]
    private int repairTime;

    public UnitlevelItemNodeVO()
    {
    }

    /// <summary>
    /// Unlike UnitItemNodeVO, this class's parameterless constructor sets no defaults, so every
    /// scalar of a new instance starts at 0 or null. Copies take every value from original, which
    /// must not be null.
    /// </summary>
    public UnitlevelItemNodeVO(IUnitlevelItemNodeVO original) : base(original)
    {
      for (int i = 0; i < original.Buffs.Count; i++)
      {
        _buffs.Add(new BuffNodeVO(original.Buffs[i]));
      }

      for (int i = 0; i < original.Costs.Count; i++)
      {
        _costs.Add(new CostNodeVO(original.Costs[i]));
      }

      for (int i = 0; i < original.Rewards.Count; i++)
      {
        _rewards.Add(new RewardItemNodeVO(original.Rewards[i]));
      }

      AssetName = original.AssetName;
      UnitId = original.UnitId;
      Level = original.Level;
      RequiredXp = original.RequiredXp;
      RepairTime = original.RepairTime;
    }
    #region Base UnitlevelItemNodeVO
    public List<com.elroria.gameEntity.vos.balancing.items.IBuffNodeVO> Buffs
    {
      get
      {
        return _buffs.Cast<com.elroria.gameEntity.vos.balancing.items.IBuffNodeVO>().ToList();
      }
    }
    public List<com.elroria.gameEntity.vos.balancing.cost.ICostNodeVO> Costs
    {
      get
      {
        return _costs.Cast<com.elroria.gameEntity.vos.balancing.cost.ICostNodeVO>().ToList();
      }
    }
    /// <summary>
    /// Rewards come out as IRewardItemNodeVO, the same interface RewardItemNodeVO's copy
    /// constructor accepts, so each element can be passed straight to new RewardItemNodeVO(...).
    /// </summary>
    public List<IRewardItemNodeVO> Rewards
    {
      get
      {
        return _rewards.Cast<IRewardItemNodeVO>().ToList();
      }
    }
    public string AssetName
    {
      get
      {
        return assetName;
      }
      set
      {
        assetName = value;
      }
    }
    public int UnitId
    {
      get
      {
        return unitId;
      }
      set
      {
        unitId = value;
      }
    }
    public int Level
    {
      get
      {
        return level;
      }
      set
      {
        level = value;
      }
    }
    public long RequiredXp
    {
      get
      {
        return requiredXp;
      }
      set
      {
        requiredXp = value;
      }
    }
    public int RepairTime
    {
      get
      {
        return repairTime;
      }
      set
      {
        repairTime = value;
      }
    }

    #endregion

  }

}
