/*
 * Callback signature for an HTTP response, with all of its data passed in one ResponseArgs value.
 */
namespace Core.HTTP
{
	public delegate void OnResponseReceived(ResponseArgs args);
}
