/*
 * Abstract collectible map view whose Collect does nothing unless overridden.
 */
namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.commons
{
    public abstract class CollectibleView : BattleObjectViewBase, ICollectibleView
    {
        public virtual void Collect()
        {
        }
    }
}
