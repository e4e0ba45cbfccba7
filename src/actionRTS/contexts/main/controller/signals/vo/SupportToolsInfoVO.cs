/*
 * Wraps a list of ISupportToolModel so it can be passed through a signal; the constructor leaves
 * SupportTools null.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.model.supportTools;

namespace com.elroria.actionRTS.contexts.main.controller.signals.vo
{
    public class SupportToolsInfoVO
    {
        public List<ISupportToolModel> SupportTools { get; set; }

        public SupportToolsInfoVO()
        {
        }
    }
}
