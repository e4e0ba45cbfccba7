/*
 * Model contract holding only a settable remaining time for a private offer chest.
 */
namespace com.elroria.actionRTS.privateoffers.model
{
    public interface IPrivateOfferChestModel
    {
        int RemainingTime { get; set; }
    }
}
