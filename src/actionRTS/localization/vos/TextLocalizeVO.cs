using Hashtable = System.Collections.Hashtable;

namespace com.elroria.actionRTS.localization.vos
{
	/// <summary>
	/// Represent a TextLocalize value object.
	/// </summary>
	public class TextLocalizeVO : ILocalizeVO
	{
		/// <summary>
		/// Gets or sets the text identifier.
		/// </summary>
		/// <value>The text identifier.</value>
		public string TextId { get; set; }

		/// <summary>
		/// Gets or sets the replacements.
		/// </summary>
		/// <value>The replacements.</value>
		public Hashtable Replacements { get; set; }
	}
}
