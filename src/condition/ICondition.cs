/*
 * Contract for any condition that can report whether it is satisfied.
 */
namespace com.elroria.condition
{
    public interface ICondition
    {
        bool IsSatisfied();
    }
}
