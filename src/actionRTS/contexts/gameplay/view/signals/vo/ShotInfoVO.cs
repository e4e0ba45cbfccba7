/*
 * Serializable record of one shot's result on a grid tile: damage, bonus damage, and flags for a
 * destroyed target and for running out of shots.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using System;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals.vo
{
  [Serializable]
  public class ShotInfoVO
  {
    public GridIndex Tile;
    public float     DamageAmount;
    public float     BonusDamageAmount;
    public bool      TargetDestroyed;
    public bool      OutOfShots;

    /// <summary>
    /// Bonus damage and out-of-shots are optional, defaulting to 0 and false.
    /// </summary>
    public ShotInfoVO(GridIndex tile, float damageAmount, bool targetDestroyed, float bonusAmount = 0, bool outOfShots = false)
    {
      Tile              = tile;
      DamageAmount      = damageAmount;
      TargetDestroyed   = targetDestroyed;
      BonusDamageAmount = bonusAmount;
      OutOfShots        = outOfShots;
    }
  }
}
