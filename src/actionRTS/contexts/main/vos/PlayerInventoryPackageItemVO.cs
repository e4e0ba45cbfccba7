using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;

namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// An unopened package in the player's inventory: its xml id, how many the player holds and the
    /// package type.
    /// </summary>
    public class PlayerInventoryPackageItemVO : IPlayerInventoryItemVO
    {
        public int ItemXmlId { get; set; }

        public int ItemInventoryAmount { get; set; }

        public PackageType ItemPackageType { get; set; }

        public List<IAllowedUnitItemNodeVO> AllowedUnit { get; set; }
    }
}
