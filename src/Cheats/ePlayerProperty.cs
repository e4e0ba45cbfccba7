namespace Cheats
{
    /// <summary>
    /// Player properties a server cheat can change; each value is the property's balancing id,
    /// which is what the cheat request carries.
    /// </summary>
    public enum ePlayerProperty
    {
        HARD_CURRENCY = 101000001,
        FUEL = 101000002,
    }
}
