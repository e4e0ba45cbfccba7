namespace com.elroria.actionRTS.localization.vos
{
	/// <summary>
	/// A struct, so unset fields default to 0 and null. The localizers treat a null text id like
	/// string.Empty, as not set.
	/// </summary>
	public struct NumberLocalizeVO : ILocalizeVO
	{
		public double Value { get; set; }
		public string WrappingTextId { get; set; }
		public string ZeroTextId { get; set; }
	}

}
