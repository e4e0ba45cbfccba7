/*
 * One formula parameter, naming a property by both name and ID.
 */
namespace com.elroria.gameEntity.vos.balancing.formulas
{
    public interface IFormulaParamVO
    {
        string PropertyName { get; set; }
        int PropertyID { get; set; }
    }
}
