/*
 * Carries the map model of the current defense layout.
 */
using com.elroria.actionRTS.contexts.gameplay.model.map;

namespace com.elroria.actionRTS.contexts.defense.vos
{
    public class CurrentDefenseLayoutVO
    {
        public IMapModel MapModel;
    }
}
