namespace com.elroria.actionRTS.localization.vos
{
	/// <summary>
	/// Represent a NumberProgress localized value object.
	/// </summary>
	public class NumberProgressLocalizeVO : ILocalizeVO
	{
		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public double Value { get; set; }

		/// <summary>
		/// Gets or sets the max value.
		/// </summary>
		/// <value>The max value.</value>
		public double MaxValue { get; set; }

		/// <summary>
		/// Gets or sets the max value text identifier.
		/// </summary>
		/// <value>The max value text identifier.</value>
		public string MaxValueTextId { get; set; }
	}
}
