namespace com.elroria.actionRTS.contexts.main.vos
{
    /// <summary>
    /// A layout slot that holds a rating object (the server marks it with building id -1).
    /// </summary>
    public class DefenseRatingObjMappingVO
    {
        public int SlotId { get; set; }
    }
}
