/*
 * A condition built from a settable list of child conditions.
 */
using System.Collections.Generic;
using com.elroria.condition;
namespace com.elroria.condition
{
    public interface ILogicalCondition : ICondition
    {
        List<ICondition> Conditions { set; get; }
    }
}
