/*
 * Callback that receives a property ID together with a double value.
 */
namespace com.elroria.gameEntity
{
    public delegate void UpdatePropertyValueDelegate(int propertyId, double value);
}
