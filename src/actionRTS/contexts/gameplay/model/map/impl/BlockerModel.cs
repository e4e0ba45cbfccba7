/*
 * Describes a blocker placed on the map grid. It records a prefab, position, footprint, height,
 * rotation, mechanic type and per-tile entrance directions on top of the destructible base values.
 * Clone builds a fresh instance with the same key and fills it through the CopyValuesFrom chain.
 * That chain copies the slots first, then the destructible values, then the blocker's own values.
 * The explicit interface members only forward to the public properties.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using log4net;

using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.commons;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.gameplay.enums;

namespace com.elroria.actionRTS.contexts.gameplay.model.map.impl
{
  [Serializable]
  public class BlockerModel : DestructibleModelBase, ICloneable, IBattleEntity, IBlockerModel, IDestructible, IVisualComponent
  {
    #region constructors

    /// <summary>
    /// No balancing id is passed, so BalancingId is -1 until CopyValuesFrom or a caller sets it. A
    /// new blocker has a one-by-one footprint of height one, blocks shots, and has empty entrance
    /// and used-tile collections.
    /// </summary>
    public BlockerModel(ServerEntityKey id) : base(id)
    {
      Height = 1;
      Size = new GridSize() { Rows = 1, Columns = 1 };
      Entrances = new System.Collections.Generic.Dictionary<GridIndex, TileDirection>();
      UsedTileIndexes = new System.Collections.Generic.List<GridIndex>();
      BlocksShots = true;
    }

    #endregion constructors

    #region calculated properties

    public string PrefabName
    {
        get
        {
            return _prefabName;
        }
        set
        {
            _prefabName = value;
        }
    }
    [SerializeField]
    private string _prefabName;

    public GridIndex Position
    {
        get
        {
            return _position;
        }
        set
        {
            _position = value;
        }
    }
    [SerializeField]
    private GridIndex _position;

    public int Height
    {
        get
        {
            return _height;
        }
        set
        {
            _height = value;
        }
    }
    [SerializeField]
    private int _height;

    public int HeightLevel
    {
        get
        {
            return _heightLevel;
        }
        set
        {
            _heightLevel = value;
        }
    }
    [SerializeField]
    private int _heightLevel;

    public List<GridIndex> UsedTileIndexes
    {
        get
        {
            return _usedTileIndexes;
        }
        set
        {
            _usedTileIndexes = value;
        }
    }
    [SerializeField]
    private List<GridIndex> _usedTileIndexes;

    public GridSize Size
    {
        get
        {
            return _size;
        }
        set
        {
            _size = value;
        }
    }
    [SerializeField]
    private GridSize _size;

    public bool BlocksShots
    {
        get { return _blocksShots; }
        set { _blocksShots = value; }
    }
    [SerializeField]
    private bool _blocksShots;

    public float RotationAngle
    {
        get { return _rotationAngle; }
        set { _rotationAngle = value; }
    }
    [SerializeField]
    private float _rotationAngle;

    public int FixedHeightLevel
    {
        get { return _fixedHeightLevel; }
        set { _fixedHeightLevel = value; }
    }
    [SerializeField]
    private int _fixedHeightLevel;

    /// <summary>
    /// BlockerType refers to the game mechanic purpose of the blocker.
    /// </summary>
    public BlockerType Type
    {
        get { return _type; }
        set { _type = value; }
    }
    [SerializeField]
    private BlockerType _type;

    public int PrefabVariations
    {
        get { return _prefabVariations; }
        set { _prefabVariations = value; }
    }
    [SerializeField]
    private int _prefabVariations;
    
    /// <summary>
    /// Defines the directions an attack can be made. Directions are: south, east, north and west.
    /// </summary>
    public Dictionary<GridIndex, TileDirection> Entrances = null;

    #endregion calculated properties

    #region public

    /// <summary>
    /// Returns the stored list itself, not a copy, so a caller that edits it changes this blocker's
    /// footprint.
    /// </summary>
    public List<GridIndex> GetUsedTileIndexes()
    {
      return UsedTileIndexes;
    }

    /// <summary>
    /// A tile with no entry yields the default TileDirection value instead of throwing, because
    /// TryGetValue sets result to default on a miss. Entrances must not be null here. The
    /// constructor fills it, but CopyValuesFrom takes whatever the source holds.
    /// </summary>
    public TileDirection GetTileEntrances(GridIndex index)
    {
      TileDirection result;
      Entrances.TryGetValue(index, out result);
      return result;
    }

    public object Clone()
    {
      // The key is passed to the constructor because no CopyValuesFrom level copies ModelUniqueId.
      // The constructor defaults are then overwritten by the copy chain.
      BlockerModel result = new BlockerModel(ModelUniqueId);
      result.CopyValuesFrom(this);
      return result;
    }

    public override void CopyValuesFrom(BattleObjectModelBase original)
    {
        base.CopyValuesFrom(original);

        BlockerModel temp = original as BlockerModel;

        if (temp != null)
        {
            // BalancingId is copied here because the blocker constructor always leaves it at -1.
            this.BalancingId = temp.BalancingId;
            this.Type = temp.Type;
            // Size and Position are cloned, so the copy gets its own grid objects. Entrances is
            // assigned by reference, so both blockers share one dictionary.
            this.Size = (GridSize)temp.Size.Clone();
            this.Height = temp.Height;
            this.Position = (GridIndex)temp.Position.Clone();
            this.Entrances = temp.Entrances;
            this.PrefabName = temp.PrefabName;
            this.BlocksShots = temp.BlocksShots;
            this.HeightLevel = temp.HeightLevel;
            this.RotationAngle = temp.RotationAngle;
            this.FixedHeightLevel = temp.FixedHeightLevel;
            // The used tiles go through CopyUsedTilesFrom, which gives the copy its own list with
            // cloned entries.
            this.UsedTileIndexes = this.CopyUsedTilesFrom(temp);
            this.PrefabVariations = temp.PrefabVariations;
        }
    }

    #endregion public

    #region private

    /// <summary>
    /// Walks the source list by index and clones each GridIndex in turn, so the result keeps the
    /// same count and order. The source list must not be null. An empty source gives an empty list.
    /// </summary>
    private List<GridIndex> CopyUsedTilesFrom(BlockerModel original)
    {
        int num = original.UsedTileIndexes.Count;
        List<GridIndex> list = new List<GridIndex>();
        for (int i = 0; i < num; i++)
        {
            list.Add((GridIndex)original.UsedTileIndexes[i].Clone());
        }
        return list;
    }

    #endregion private

    #region explicit IDestructible

    /// <summary>
    /// These explicit IDestructible members have only getters, so code holding the blocker as
    /// IDestructible can read the destructible values but not change them.
    /// </summary>
    bool IDestructible.IsDestructible
    {
      get { return this.IsDestructible; }
    }

    long IDestructible.HealthPoints
    {
        get { return this.HealthPoints; }
    }

    long IDestructible.MaxHealthPoints
    {
      get { return this.MaxHealthPoints; }
    }

    long IDestructible.ScorePoints
    {
      get { return this.ScorePoints; }
    }

    bool IDestructible.IsHeadQuarter
    {
      get { return this.IsHeadQuarter; }
    }

    long IDestructible.SupportToolPoints
    {
      get { return this.SupportToolPoints; }
    }

    long IDestructible.RewardUnitXP
    {
      get { return this.RewardUnitXP; }
    }
    #endregion explicit IDestructible

    #region explicit IVisualComponent

    /// <summary>
    /// IVisualComponent sees BalancingId and the rotation settings read-only, forwarded from the
    /// inherited properties.
    /// </summary>
    int IVisualComponent.BalancingId
    {
      get { return this.BalancingId; }
    }

    int IVisualComponent.DefaultRotation
    {
      get { return this.DefaultRotation; }
    }

    bool IVisualComponent.RandomRotation
    {
      get { return this.RandomRotation; }
    }
    #endregion explicit IVisualComponent

    #region explicit IBattleEntity

    /// <summary>
    /// Unlike the IDestructible and IVisualComponent members, the IBattleEntity members have
    /// setters, and these write straight through to the base properties.
    /// </summary>
    ServerEntityKey IBattleEntity.ModelUniqueId
    {
      get
      {
        return this.ModelUniqueId;
      }

      set
      {
        this.ModelUniqueId = value;
      }
    }

    IConsumableModel IBattleEntity.CombatSlot
    {
      get
      {
        return this.CombatSlot;
      }

      set
      {
        this.CombatSlot = value;
      }
    }

    IConsumableModel IBattleEntity.BoosterSlot
    {
      get
      {
        return this.BoosterSlot;
      }

      set
      {
        this.BoosterSlot = value;
      }
    }
    #endregion explicit IBattleEntity
  }
}
