namespace com.elroria.actionRTS.privateoffers.model
{
    /// <summary>
    /// Holds a chest's remaining seconds, refreshed by
    /// PrivateOfferChestsService.GetPrivateOfferChestInfo.
    /// </summary>
    public class PrivateOfferChestModel : IPrivateOfferChestModel
    {
        public int RemainingTime
        {
            get;
            set;
        }
    }
}
