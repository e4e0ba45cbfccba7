namespace com.elroria.gameEntity.vos.balancing.entities
{
    /// <summary>
    /// Where an entity category finds its limit.
    /// </summary>
    public interface ICategoryVO
    {
        /// <summary>
        /// The Item ID of the element which contains the information about the category limit
        /// </summary>
        int ItemId { get; set; }

        /// <summary>
        /// The property ID of the element which contains the information about the category limit
        /// </summary>
        string PropertyName { get; set; }

        /// <summary>
        /// The category limits
        /// </summary>
        string Limits { get; set; }

        /// <summary>
        /// if set, the value for this the category limit will be looked up here. The value represents a propery ID
        /// </summary>
        int MaxLimitFromPropertyID { get; set; }

        /// <summary>
        /// The name of the property to be used to look up the limit
        /// </summary>
        string MaxLimitFromPropertyName { get; set; }
    }
}
