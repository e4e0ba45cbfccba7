using System.Collections.Generic;
using System.Linq;

namespace com.elroria.gameEntity.vos.balancing.entities
{
    /// <summary>
    /// An inventory with group categories and categories that stand on their own.
    /// </summary>
    public interface IInventoryVO
    {
        int InventoryId { get; set; }
        string Name { get; set; }
        List<IGroupCategoryVO> GroupCategories { get; }

        /// <summary>
        /// Contains the Categories with a PropertyID = 0 (independent list i.e. it does not contain any information on which element 0 to retrieve the actual property ID from)
        /// </summary>
        List<ICategoryVO> Categories { get; }
    }
}
