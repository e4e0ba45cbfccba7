namespace com.elroria.gameEntity.vos.server
{
    /// <summary>
    /// One inventory value as the server sends it for an entity.
    /// </summary>
    public class ServerInventoryEntryVO
    {
        public int XmlId { get; set; }
        public double Value { get; set; }
    }
}
