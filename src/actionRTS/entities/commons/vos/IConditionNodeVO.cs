/*
 * One condition entry: its name, XML id, count and map object id.
 */
namespace com.elroria.actionRTS.entities.commons.vos
{
	public interface IConditionNodeVO
	{
		string Name { get; set; }
		int XmlId { get; set; }
		int Count { get; set; }
		int MapObjectId { get; set; }
	}
}
