/*
 * Hands out increasing request ids from a static counter that starts at 1.
 */
namespace com.elroria.network.messageInterception.utils {
	public static class RequestIdGenerator {
		private static int currentID = 1;

		public static int GetUniqueRequestID() {
			return RequestIdGenerator.currentID++;
		}
	}
}
