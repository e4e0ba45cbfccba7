/*
 * Wraps a list of ProcessVO; the empty constructor leaves Processes null until it is assigned.
 */
using System.Collections.Generic;

using com.elroria.actionRTS.contexts.main.vos;

namespace com.elroria.actionRTS.contexts.main.controller.signals.vo
{
    public class CurrentProcessesVO
    {
        public List<ProcessVO> Processes { get; set; }

        public CurrentProcessesVO()
        {
        }
    }
}
