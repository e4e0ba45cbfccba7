namespace com.elroria.gameEntity.vos
{
    /// <summary>
    /// A value of one balancing item, e.g. an amount of a resource.
    /// </summary>
    public class ItemValueVO
    {
        public int ItemId { get; set; }
        public double Value { get; set; }
    }
}
