/*
 * Buff item node: target property by ID and name, float value, calculation type, and scope by ID
 * and name.
 */
namespace com.elroria.gameEntity.vos.balancing.items
{
    public interface IBuffNodeVO : IItemNodeVO
    {
        string CalculationType { get; set; }
        int BuffScopeID { get; set; }
        int PropertyID { get; set; }
        string PropertyName { get; set; }
        float Value { get; set; }
        string Scope { get; set; }
    }
}
