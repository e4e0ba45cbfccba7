/*
 * Shop choices for running in the editor; Local is value 0 and so the default.
 */
namespace Core.Payment
{
	public enum InEditorPaymentShop
	{
		Local,
		GooglePlay,
		Amazon,
		Itunes
	}
}
