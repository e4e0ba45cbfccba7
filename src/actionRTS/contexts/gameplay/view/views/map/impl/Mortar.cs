/*
 * Projectile subtype that adds no members of its own.
 */
namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.impl
{
    public class Mortar : Projectile
    {

    }
}
