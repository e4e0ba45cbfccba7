/*
 * Contract for a check whose Validate result tells whether a precondition holds for its Target.
 */
using System;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public interface IPreConditionValidator
    {
        Boolean Validate();
        Object Target { get; }
    }
}
