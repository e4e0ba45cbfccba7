using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.actions;

namespace com.elroria.actionRTS.contexts.gameplay.view.actions
{
    /// <summary>
    /// The animations that show one logic action on the map.
    /// </summary>
    public class MapActionEvent
    {
        public MapActionEvent()
        {
            Animations = new List<AnimationControl>();
        }

        public LogicActionModel Action { get; set; }

        public List<AnimationControl> Animations { get; set; }
    }
}
