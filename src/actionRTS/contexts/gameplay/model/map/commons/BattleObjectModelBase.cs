/*
 * Serves as the base for serializable battle objects and holds a server key, a balancing
 * identifier and two consumable slots. Each property wraps a private field marked SerializeField,
 * so Unity stores the field while code goes through the property. CopyValuesFrom is the first link
 * of a virtual copy chain. Subclasses call it before copying their own fields. It gives the target
 * its own slot objects and never touches the key or the balancing identifier.
 */
using System;
using UnityEngine;

using log4net;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;

namespace com.elroria.actionRTS.contexts.gameplay.model.map.commons
{
  [Serializable]
  public class BattleObjectModelBase
  {
    #region constructors

    /// <summary>
    /// When balancingId is omitted it becomes -1. BlockerModel and BoosterModel pass none, so they
    /// start at -1.
    /// </summary>
    public BattleObjectModelBase(ServerEntityKey uniqueId, int balancingId = -1)
    {
      BalancingId = balancingId;
      ModelUniqueId = uniqueId;
    }

    #endregion constructors

    #region calculated properties

    public ServerEntityKey ModelUniqueId
    {
        get
        {
            return _modelUniqueId;
        }
        set
        {
            _modelUniqueId = value;
        }
    }
    [SerializeField]
    private ServerEntityKey _modelUniqueId;
    
    /// <summary>
    /// BalancingId is the identifier in DataFramework
    /// </summary>
    public int BalancingId
    {
        get
        {
            return _balancingId;
        }
        set
        {
            _balancingId = value;
        }
    }
    [SerializeField]
    private int _balancingId;

    public IConsumableModel CombatSlot
    {
        get
        {
            return _combatSlot;
        }
        set
        {
            _combatSlot = value;
        }
    }
    [SerializeField]
    private IConsumableModel _combatSlot;
    public IConsumableModel BoosterSlot
    {
        get
        {
            return _boosterSlot;
        }
        set
        {
            _boosterSlot = value;
        }
    }
    [SerializeField]
    private IConsumableModel _boosterSlot;
  
    #endregion calculated properties
    
    #region public

    /// <summary>
    /// This method is only for copying.
    /// </summary>
    /// <param name="original">The source from where the values are taken.</param>
    public virtual void CopyValuesFrom(BattleObjectModelBase original)
    {
      // original must be non-null because it is dereferenced here. Each slot is filled from the
      // source slot's Clone, not by sharing the reference. If Clone returns something that is not
      // an IConsumableModel, the as-cast stores null.
      if (original.CombatSlot != null)
      {
        this.CombatSlot = original.CombatSlot.Clone() as IConsumableModel;
      }
      else
      {
        // A null slot on the source clears this slot, so the target never keeps a consumable the
        // source lacks.
        this.CombatSlot = null;
      }

      if (original.BoosterSlot != null)
      {
        this.BoosterSlot = original.BoosterSlot.Clone() as IConsumableModel;
      }
      else
      {
        this.BoosterSlot = null;
      }
    }

    #endregion public
  }
}
