/*
 * Settings for the unit panel, which UnitPanelMediator passes to View.SetProperties before
 * requesting a unit refresh; Units is not created by the constructor and stays null until
 * assigned.
 */
namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos
{
    using System.Collections.Generic;
    using com.elroria.actionRTS.ui.vos;
    using com.elroria.actionRTS.contexts.gameplay.model.map;

    public class UnitPanelPropertiesVO : IScreenPropertiesVO
    {
        public UnitPanelPropertiesVO()
        {
        }

        public List<IUnitModel> Units { get; set; }
        public bool HideCancelButton { get; set; }
        public bool AreUnitsDisabled { get; set; }
        public bool UsesFullWidth { get; set; }
    }
}
