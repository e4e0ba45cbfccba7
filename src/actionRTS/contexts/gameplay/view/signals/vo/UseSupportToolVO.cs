/*
 * Holds a grid position and a support tool id, both settable and default until assigned.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals.vo
{
  public class UseSupportToolVO
  {
    public UseSupportToolVO()
    {
    }

    public GridIndex GridIndex { get; set; }
    public int       SupportToolId { get; set; }
  }
}
