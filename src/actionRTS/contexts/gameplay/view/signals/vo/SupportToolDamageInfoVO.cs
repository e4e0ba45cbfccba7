/*
 * Serializable record of damage to one target entity on a tile with a destroyed flag; unlike
 * ShotInfoVO it carries the target key but no bonus damage or out-of-shots flag.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model;
using System;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals.vo
{
  [Serializable]
  public class SupportToolDamageInfoVO
  {
    public ServerEntityKey TargetId;
    public GridIndex       Tile;
    public float           DamageAmount;
    public bool            TargetDestroyed;

    public SupportToolDamageInfoVO(ServerEntityKey targetId, GridIndex tile, float damageAmount, bool targetDestroyed)
    {
      TargetId        = targetId;
      Tile            = tile;
      DamageAmount    = damageAmount;
      TargetDestroyed = targetDestroyed;
    }
  }
}
