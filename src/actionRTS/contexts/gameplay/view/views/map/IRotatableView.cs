/*
 * View whose rotation angle can be read and set as a float.
 */
namespace com.elroria.actionRTS.contexts.gameplay.view.views.map
{
    public interface IRotatableView
    {
        float RotationAngle { get; set; }
    }
}
