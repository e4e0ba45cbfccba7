/*
 * Adds health, maximum health, score, reward experience, support tool points, a headquarters flag
 * and rotation settings on top of the battle object base, each kept in a Unity-serialized backing
 * field. Its CopyValuesFrom override runs the base slot copy first. It then copies its own values
 * only when the source is also a DestructibleModelBase, so a plain base source changes nothing
 * beyond the slots.
 */
using System;

using UnityEngine;

using log4net;

using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.model.map.commons
{
  [Serializable]
  public class DestructibleModelBase : BattleObjectModelBase
  {

    #region constructors

    /// <summary>
    /// Passes both arguments straight to the base. Every value declared here starts at its type
    /// default (false or 0) until a subclass constructor, a caller or CopyValuesFrom sets it.
    /// </summary>
    public DestructibleModelBase(ServerEntityKey id, int balancingId = -1) : base(id, balancingId)
    {
    }

    #endregion constructors

    #region calculated properties

    /// <summary>
    /// BlockerModel and BuildingModel expose IsDestructible, the point values and IsHeadQuarter
    /// through explicit IDestructible members that have only getters.
    /// </summary>
    public bool IsDestructible
    {
        get
        {
            return _isDestructible;
        }
        set
        {
            _isDestructible = value;
        }
    }
    [SerializeField]
    private bool _isDestructible;

    public long HealthPoints
    {
        get
        {
            return _healthPoints;
        }
        set
        {
            _healthPoints = value;
        }
    }
    [SerializeField]
    private long _healthPoints;

    public long SupportToolPoints
    {
        get
        {
            return _supportToolPoints;
        }
        set
        {
            _supportToolPoints = value;
        }
    }
    [SerializeField]
    private long _supportToolPoints;

    public long MaxHealthPoints
    {
        get
        {
            return _maxHealthPoints;
        }
        set
        {
            _maxHealthPoints = value;
        }
    }
    [SerializeField]
    private long _maxHealthPoints;

    public long ScorePoints
    {
        get
        {
            return _scorePoints;
        }
        set
        {
            _scorePoints = value;
        }
    }
    [SerializeField]
    private long _scorePoints;

    public bool IsHeadQuarter
    {
        get
        {
            return _isHeadQuarter;
        }
        set
        {
            _isHeadQuarter = value;
        }
    }
    [SerializeField]
    private bool _isHeadQuarter;

    /// <summary>
    /// BlockerModel and BuildingModel expose DefaultRotation and RandomRotation read-only through
    /// IVisualComponent.
    /// </summary>
    public int DefaultRotation
    {
        get
        {
            return _defaultRotation;
        }
        set
        {
            _defaultRotation = value;
        }
    }
    [SerializeField]
    private int _defaultRotation;

    public bool RandomRotation
    {
        get
        {
            return _randomRotation;
        }
        set
        {
            _randomRotation = value;
        }
    }
    [SerializeField]
    private bool _randomRotation;

    public long RewardUnitXP
    {
        get
        {
            return _rewardUnitXp;
        }
        set
        {
            _rewardUnitXp = value;
        }
    }
    [SerializeField]
    private long _rewardUnitXp;

    #endregion calculated properties

    #region public

    public override void CopyValuesFrom(BattleObjectModelBase original)
    {
        // The base runs first, so the slots are copied even when the type check below fails.
        base.CopyValuesFrom(original);

        // The as-cast yields null for a source that is only a BattleObjectModelBase. In that case
        // the block is skipped and the values below stay as they were.
        DestructibleModelBase temp = original as DestructibleModelBase;

        if (temp != null)
        {
            // Only these nine values are copied. Every other field keeps what this instance
            // already had.
            this.ScorePoints = temp.ScorePoints;
            this.RewardUnitXP = temp.RewardUnitXP;
            this.HealthPoints = temp.HealthPoints;
            this.IsHeadQuarter = temp.IsHeadQuarter;
            this.IsDestructible = temp.IsDestructible;
            this.MaxHealthPoints = temp.MaxHealthPoints;
            this.SupportToolPoints = temp.SupportToolPoints;
            this.DefaultRotation = temp.DefaultRotation;
            this.RandomRotation = temp.RandomRotation;
        }
    }

    #endregion public
  }
}
