/*
 * Groups support tool entries with the available support points; the constructor does not create
 * the SupportTools list, so it is null until assigned.
 */
namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos
{
    using System.Collections.Generic;
    using com.elroria.actionRTS.ui.vos;

    public class SupportToolsPanelPropertiesVO : IScreenPropertiesVO
    {
        public SupportToolsPanelPropertiesVO()
        {
        }

        public List<SupportToolPropertiesVO> SupportTools { get; set; }
        public long SupportPoints { get; set; }
    }
}
