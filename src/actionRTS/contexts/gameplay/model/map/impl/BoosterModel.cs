/*
 * Describes a booster placed on the map grid: its prefab, position, footprint, height, effect
 * power, target unit type and the tiles it affects. It derives directly from the battle object
 * base, so it carries no health, score or reward values and declares its own rotation settings.
 * Clone creates an instance with the same key and fills it through CopyValuesFrom. That method
 * copies the slots first and then the booster's own fields.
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
  public class BoosterModel : BattleObjectModelBase, ICloneable, IBattleEntity, IVisualComponent
  {
    #region constructors

    /// <summary>
    /// No balancing id is passed, so BalancingId starts at -1. The size is one by one, and the used
    /// and affected tile lists start empty. Height stays 0, unlike the blocker and building
    /// constructors, which set it to 1.
    /// </summary>
    public BoosterModel(ServerEntityKey id) : base(id)
    {
        Size = new GridSize() { Rows = 1, Columns = 1 };
        UsedTileIndexes = new System.Collections.Generic.List<GridIndex>();
        AffectedTiles = new System.Collections.Generic.List<GridIndex>();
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

    public int EffectPower
    {
        get
        {
            return _effectPower;
        }
        set
        {
            _effectPower = value;
        }
    }
    [SerializeField]
    private int _effectPower;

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

    public List<GridIndex> AffectedTiles
    {
        get
        {
            return _affectedTiles;
        }
        set
        {
            _affectedTiles = value;
        }
    }
    [SerializeField]
    private List<GridIndex> _affectedTiles;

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

    #endregion calculated properties

    #region public

    /// <summary>
    /// Returns the stored list itself, so changes made by the caller reach this booster.
    /// </summary>
    public List<GridIndex> GetUsedTileIndexes()
    {
      return UsedTileIndexes;
    }

    public object Clone()
    {
      // The key is handed to the constructor because CopyValuesFrom never copies ModelUniqueId.
      BoosterModel result = new BoosterModel(ModelUniqueId);
      result.CopyValuesFrom(this);
      return result;
    }

    public override void CopyValuesFrom(BattleObjectModelBase original)
    {
        // The base call copies only the consumable slots. The booster fields below are copied only
        // when the source is a BoosterModel.
        base.CopyValuesFrom(original);

        BoosterModel temp = original as BoosterModel;

        if (temp != null)
        {
            // Size and Position are assigned without calling Clone, unlike in BlockerModel.
            this.Size = temp.Size;
            this.Height = temp.Height;
            this.Position = temp.Position;
            this.TargetType = temp.TargetType;
            this.PrefabName = temp.PrefabName;
            this.HeightLevel = temp.HeightLevel;
            this.EffectPower = temp.EffectPower;
            // Both tile lists are rebuilt as new lists holding the source's entries, so adding or
            // removing entries on one booster leaves the other's list alone. A null source list
            // stays null rather than becoming empty.
            this.AffectedTiles = temp.AffectedTiles != null ? new List<GridIndex>(temp.AffectedTiles) : null;
            this.UsedTileIndexes = temp.UsedTileIndexes != null ? new List<GridIndex>(temp.UsedTileIndexes) : null;
            // These two values are the booster's own fields, since BoosterModel does not inherit
            // DestructibleModelBase.
            this.DefaultRotation = temp.DefaultRotation;
            this.RandomRotation = temp.RandomRotation;
        }
    }

    #endregion public

    #region explicit IVisualComponent

    /// <summary>
    /// IVisualComponent.BalancingId is a read-only view of the inherited BalancingId.
    /// </summary>
    int IVisualComponent.BalancingId
    {
      get { return this.BalancingId; }
    }

    #endregion explicit IVisualComponent

    #region explicit IBattleEntity

    /// <summary>
    /// The IBattleEntity members have both getters and setters, and each writes straight through to
    /// the inherited base property.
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
