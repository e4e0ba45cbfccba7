/*
 * Pairs a weapon with the list of tiles in its range with shadowing.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals.vo
{
  public class WeaponShadowingVO
  {
    /// <summary>
    /// Leaves both properties null until set; the other constructor keeps the given list itself,
    /// not a copy.
    /// </summary>
    public WeaponShadowingVO()
    {
    }

    public WeaponShadowingVO(IWeapon weapon, List<GridIndex> tilesInRangeWithShadowing)
    {
      Weapon = weapon;
      TilesInRangeWithShadowing = tilesInRangeWithShadowing;
    }

    public List<GridIndex> TilesInRangeWithShadowing { get; set; }
    public IWeapon Weapon { get; set; }
  }
}
