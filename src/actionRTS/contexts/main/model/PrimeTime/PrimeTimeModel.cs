namespace com.elroria.actionRTS.contexts.main.model.PrimeTime
{
    /// <summary>
    /// The running prime time: whether it is a private one, its bonus on premium purchases and
    /// the seconds left.
    /// </summary>
    public class PrimeTimeModel : IPrimeTimeModel
    {
        public bool IsPrivate { get; set; }

        public int RemainingTime { get; set; }

        public int BonusPremium { get; set; }
    }
}
