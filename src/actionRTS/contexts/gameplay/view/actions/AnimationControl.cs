using com.elroria.actionRTS.contexts.gameplay.view.actions.animations;

namespace com.elroria.actionRTS.contexts.gameplay.view.actions
{
    /// <summary>
    /// An animation scheduled inside a played sequence: it starts TimeToStart seconds after the
    /// sequence starts. MovePathIndex is the index of the tile of the moving unit's path the
    /// animation belongs to (-1 when it belongs to none), so the sequence can be cut short when a
    /// move is stopped.
    /// </summary>
    public class AnimationControl
    {
        public AnimationControl()
        {
            MovePathIndex = -1;
        }

        public IActionAnimation Animation { get; set; }

        public float TimeToStart { get; set; }

        public int MovePathIndex { get; set; }
    }
}
