/*
 * Decoration view whose Destroy call takes the unit view involved.
 */
namespace com.elroria.actionRTS.contexts.gameplay.view.views.map
{
    public interface IDecorationView
    {
        void Destroy(IUnitView unit);
    }
}
