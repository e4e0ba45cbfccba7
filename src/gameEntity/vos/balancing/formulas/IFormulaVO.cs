/*
 * A formula with an ID, a name, a result string and a settable parameter list.
 */
using System.Collections.Generic;

namespace com.elroria.gameEntity.vos.balancing.formulas
{
    public interface IFormulaVO
    {
        int FormulaId { get; set; }
        string FormulaName { get; set; }
        string Result { get; set; }
        List<IFormulaParamVO> Parameters { get; set; }
    }
}
