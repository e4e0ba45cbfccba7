namespace com.elroria.actionRTS.localization.vos
{
	/// <summary>
	/// Common type of the values a localizer shows (text id, number, progress). Each localizer
	/// casts it to the value object it works with.
	/// </summary>
	public interface ILocalizeVO
	{
	}
}
