namespace com.elroria.actionRTS.localization.vos
{
	/// <summary>
	/// A struct, so unset fields default to 0 and null. A null ZeroTextId differs from string.Empty
	/// in the localizers' checks and counts as set.
	/// </summary>
	public struct NumberLocalizeVO : ILocalizeVO
	{
		public double Value { get; set; }
		public string WrappingTextId { get; set; }
		public string ZeroTextId { get; set; }
	}

}
