/*
 * Holds one difficulty variant of a saga map level: a map id, a type string that starts as
 * "normal", and an owned list of rewards. The copy constructor rebuilds that list one
 * RewardItemNodeVO at a time.
 */
namespace com.elroria.actionRTS.balancing.gen.vos.serializable
{
  using com.elroria.actionRTS.entities.serializable.vos;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using UnityEngine;

  [Serializable]
  public class SagamapleveldifficultyItemNodeVO : ItemNodeVO, ISagamapleveldifficultyItemNodeVO
  {

    /// <summary>
    /// Backing store for Rewards. It is public, so Unity serializes it, and it is the place to add
    /// rewards, since Rewards returns a detached copy of the list.
    /// </summary>
    public List<RewardItemNodeVO> _rewards = new List<RewardItemNodeVO>();

    [SerializeField]
    private int mapId;

    [SerializeField]
    private string type;

    public SagamapleveldifficultyItemNodeVO()
    {
      Type = "normal";
    }

    public SagamapleveldifficultyItemNodeVO(ISagamapleveldifficultyItemNodeVO original) : base(original)
    {
      for (int i = 0; i < original.Rewards.Count; i++)
      {
        _rewards.Add(new RewardItemNodeVO(original.Rewards[i]));
      }

      MapId = original.MapId;
      Type = original.Type;
    }
    #region Base SagamapleveldifficultyItemNodeVO
    public List<IRewardItemNodeVO> Rewards
    {
      get
      {
        return _rewards.Cast<IRewardItemNodeVO>().ToList();
      }
    }
    public int MapId
    {
      get
      {
        return mapId;
      }
      set
      {
        mapId = value;
      }
    }
    public string Type
    {
      get
      {
        return type;
      }
      set
      {
        type = value;
      }
    }

    #endregion

  }

}
