using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.gameEntity.vos.instance.items
{
    /// <summary>
    /// A property with the value an entity currently has for it.
    /// </summary>
    public class PropertyInstanceVO
    {
        public IPropertyItemNodeVO Property { get; set; }
        public double Value { get; set; }
    }
}
