/*
 * Describes one support tool entry: its id and asset, the cost of its next use and which currency
 * pays it, and whether resources cover it. Nothing is set at construction.
 */
namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos
{
    using com.elroria.actionRTS.ui.vos;

    public class SupportToolPropertiesVO : IScreenPropertiesVO
    {
        public SupportToolPropertiesVO()
        {

        }

        public int SupportToolId { get; set; }
        public long NextUseCost { get; set; }
        public bool IsHardCurrencyCost { get; set; }
        public string AssetName { get; set; }
        public bool IsEnoughResources { get; set; }
    }
}
