/*
 * Holds an integer id and string value that cannot be reassigned after construction.
 */
namespace com.elroria.actionRTS.payment.vos
{
	public class ResourceVO
	{
		public readonly int id;

		public readonly string value;

		public ResourceVO(int id, string value)
		{
			this.id = id;
			this.value = value;
		}
	}
}
