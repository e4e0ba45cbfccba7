using System.Collections.Generic;

namespace com.elroria.gameEntity.vos.balancing.entities
{
    /// <summary>
    /// A limit shared across categories for the items matched by an id mask.
    /// </summary>
    public interface IGroupCategoryVO
    {
        /// <summary>
        /// the ID mask of all items to be taken into account when checking the group category limit
        /// </summary>
        int IdMaskID { get; set; }

        /// <summary>
        /// if set, the value for this the category limit will be looked up here. The value represents a propery ID
        /// </summary>
        int MaxLimitFromPropertyID { get; set; }

        /// <summary>
        /// The name of the property to be used to look up the limit
        /// </summary>
        string MaxLimitFromPropertyName { get; set; }

        /// <summary>
        /// The categories for each item to be checked when checking this group category limit
        /// </summary>
        List<ICategoryVO> Categories { get; }

        string Name { get; set; }

        string Limits { get; set; }
    }
}
