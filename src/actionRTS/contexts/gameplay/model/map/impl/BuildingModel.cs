/*
 * Describes a map building that can be destroyed and can shoot. It holds placement and footprint,
 * visibility flags, weapon values such as damage, shooting ranges and angle, the tiles in range,
 * production rates, unit unlock data and a maximum count. Unlike the blocker and booster, it
 * receives a balancing id through its constructor, starts destructible and targets both unit
 * types. UpdateUsedTileIndexes derives the footprint from Position and Size, and
 * GetUsedTileIndexes hides that footprint while the building is hidden. Clone and CopyValuesFrom
 * follow the same copy chain as the other map models.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using log4net;

using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.commons;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.model.map.impl
{
  [Serializable]
  public class BuildingModel : DestructibleModelBase, ICloneable, IBattleEntity, IDestructible, IEnemyWeapon, IVisualComponent, IWeapon
  {
    #region constructors

    /// <summary>
    /// IsDestructible and TargetType are set here. When the building is made by Clone,
    /// CopyValuesFrom overwrites both with the source's values.
    /// </summary>
    public BuildingModel(ServerEntityKey id, int balancingId) : base(id, balancingId)
    {
        Height = 1;
        IsDestructible = true;
        TargetType = UnitType.Both;
        Size = new GridSize() { Rows = 1, Columns = 1 };
        TilesInRange = new System.Collections.Generic.List<GridIndex>();
        UsedTileIndexes = new System.Collections.Generic.List<GridIndex>();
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

    public bool IsHidden
    {
        get
        {
            return _isHidden;
        }
        set
        {
            _isHidden = value;
        }
    }
    [SerializeField]
    private bool _isHidden;

    public bool IsStealth
    {
        get
        {
            return _isStealth;
        }
        set
        {
            _isStealth = value;
        }
    }
    [SerializeField]
    private bool _isStealth;

    public bool IsIgnoringShadowing
    {
        get
        {
            return _isIgnoringShadowing;
        }
        set
        {
            _isIgnoringShadowing = value;
        }
    }
    [SerializeField]
    private bool _isIgnoringShadowing;

    public int DamagePower
    {
        get
        {
            return _damagePower;
        }
        set
        {
            _damagePower = value;
        }
    }
    [SerializeField]
    private int _damagePower;

    public int MinShootingRange
    {
        get
        {
            return _minShootingRange;
        }
        set
        {
            _minShootingRange = value;
        }
    }
    [SerializeField]
    private int _minShootingRange;

    /// <summary>
    /// MaxShootingRange keeps its value in the _shootingRange field, next to MinShootingRange and
    /// its own field.
    /// </summary>
    public int MaxShootingRange
    {
        get
        {
            return _shootingRange;
        }
        set
        {
            _shootingRange = value;
        }
    }
    [SerializeField]
    private int _shootingRange;

    public float ShootingAngle
    {
        get
        {
            return _shootingAngle;
        }
        set
        {
            _shootingAngle = value;
        }
    }
    [SerializeField]
    private float _shootingAngle;

    public float RotationAngle
    {
        get { return _rotationAngle; }
        set { _rotationAngle = value; }
    }
    [SerializeField]
    private float _rotationAngle;

    public List<GridIndex> TilesInRange
    {
        get
        {
            return _tilesInRange;
        }
        set
        {
            _tilesInRange = value;
        }
    }
    [SerializeField]
    private List<GridIndex> _tilesInRange;

    public UnitType TargetType
    {
        get
        {
            return _targetType;
        }
        set
        {
            _targetType = value;
        }
    }
    [SerializeField]
    private UnitType _targetType;

    /// <summary>
    /// Level of Building as in Balancing
    /// </summary>
    public int Level
    {
      get { return _level; }
      set { _level = value; }
    }
    [SerializeField]
    private int _level;

    public BuildingType BuildingPlacementType
    {
      get { return _buildingPlacementType;}
      set { _buildingPlacementType = value; }
    }
    [SerializeField]
    private BuildingType _buildingPlacementType;

    public int UnlockUnitId
    {
        get { return _unlockUnitId; }
        set { _unlockUnitId = value; }
    }
    [SerializeField]
    private int _unlockUnitId;

    public int UnlockUnitLevel
    {
        get { return _unlockUnitLevel; }
        set { _unlockUnitLevel = value; }
    }
    [SerializeField]
    private int _unlockUnitLevel;

    public int SteelProductionRate
    {
        get { return _steelProductionRate; }
        set { _steelProductionRate = value; }
    }
    [SerializeField]
    private int _steelProductionRate;

    public int FuelProductionRate
    {
        get { return _fuelProductionRate; }
        set { _fuelProductionRate = value; }
    }
    [SerializeField]
    private int _fuelProductionRate;

    public int MaxCount
    {
        get { return _maxCount; }
        set { _maxCount = value; }
    }
    [SerializeField]
    private int _maxCount;
    

    #endregion calculated properties

    #region public

    /// <summary>
    /// A hidden building reports no used tiles and gets a new empty list on each call. Otherwise
    /// the stored list itself is returned, so edits by the caller reach this building. Example: a
    /// hidden 2x2 building returns an empty list even though UsedTileIndexes holds four entries.
    /// </summary>
    public List<GridIndex> GetUsedTileIndexes()
    {
      return IsHidden ? new List<GridIndex>() : UsedTileIndexes;
    }

    /// <summary>
    /// Returns the stored list typed as an enumerable, not a copy.
    /// </summary>
    public IEnumerable<GridIndex> GetTilesInRange()
    {
      return TilesInRange;
    }

    public object Clone()
    {
      // BalancingId is passed to the constructor because this class's CopyValuesFrom does not copy
      // it, and ModelUniqueId is passed because no level of the chain copies it.
      BuildingModel result = new BuildingModel(this.ModelUniqueId, this.BalancingId);
      result.CopyValuesFrom(this);
      return result;
    }

    public override void CopyValuesFrom(BattleObjectModelBase original)
    {
        // The base chain copies the slots and the destructible values before the building fields
        // below.
        base.CopyValuesFrom(original);
        BuildingModel temp = original as BuildingModel;

        if (temp != null)
        {
            // Size is assigned without calling Clone. TilesInRange is assigned by reference, so
            // the source and the copy share one range list. Position and the used tiles are
            // cloned.
            this.Size = temp.Size;
            this.Level = temp.Level;
            this.Height = temp.Height;
            this.IsHidden = temp.IsHidden;
            this.IsStealth = temp.IsStealth;
            // Reads the source's backing field directly, which holds the same value its
            // IsIgnoringShadowing property returns.
            this.IsIgnoringShadowing = temp._isIgnoringShadowing;
            this.TargetType = temp.TargetType;
            this.PrefabName = temp.PrefabName;
            this.DamagePower = temp.DamagePower;
            this.HeightLevel = temp.HeightLevel;
            this.UnlockUnitId = temp.UnlockUnitId;
            this.TilesInRange = temp.TilesInRange;
            this.MinShootingRange = temp.MinShootingRange;
            this.MaxShootingRange = temp.MaxShootingRange;
            this.ShootingAngle = temp.ShootingAngle;
            this.RotationAngle = temp.RotationAngle;
            this.UnlockUnitLevel = temp.UnlockUnitLevel;
            this.FuelProductionRate = temp.FuelProductionRate;
            this.SteelProductionRate = temp.SteelProductionRate;
            this.BuildingPlacementType = temp.BuildingPlacementType;
            this.Position = (GridIndex)temp.Position.Clone();
            // The copy takes a cloned list of the source's used tiles instead of calling
            // UpdateUsedTileIndexes. It therefore keeps exactly the source's footprint list.
            this.UsedTileIndexes = this.CopyUsedTilesFrom(temp);
            this.MaxCount = temp.MaxCount;
        }
    }
    
    #endregion public

    #region private

    /// <summary>
    /// Rebuilds the footprint in place as Size.Rows times Size.Columns tiles, row by row, starting
    /// at Position and moving toward higher row and column numbers. Example: Position (4, 7) with a
    /// 2x3 Size gives (4,7), (4,8), (4,9), (5,7), (5,8), (5,9). Call it after changing Position or
    /// Size. A zero in either dimension leaves the list empty. It clears the existing list rather
    /// than replacing it, so any holder of that list sees the new tiles.
    /// </summary>
    public void UpdateUsedTileIndexes()
    {
      this.UsedTileIndexes.Clear();
      for (int i = 0; i < this.Size.Rows; i++)
      {
        for (int j = 0; j < this.Size.Columns; j++)
        {
          UsedTileIndexes.Add(new GridIndex(this.Position.Row + i, this.Position.Column + j));
        }
      }
    }

    /// <summary>
    /// Clones each GridIndex of the source list in order, giving the copy its own list with the
    /// same count. The source list must not be null.
    /// </summary>
    private List<GridIndex> CopyUsedTilesFrom(BuildingModel original)
    {
      int numOfIndexes = original.UsedTileIndexes.Count;
      List<GridIndex> result = new List<GridIndex>();
      for (int i = 0; i < numOfIndexes; i++)
      {
        result.Add((GridIndex)original.UsedTileIndexes[i].Clone());
      }
      return result;
    }

    #endregion private

    #region explicit IDestructible

    /// <summary>
    /// These explicit IDestructible members have only getters, so code holding the building as
    /// IDestructible cannot change its destructible values.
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
    /// IVisualComponent sees BalancingId and the inherited rotation settings read-only.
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
    /// The IBattleEntity members have setters as well as getters, and each writes straight through
    /// to the inherited base property.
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
