/*
 * Mutable payload pairing a ConditionType with an int Data value, both at their type defaults
 * until set.
 */
namespace com.elroria.actionRTS.contexts.main.signals.vos
{
	public class ShowMeVO
	{
		public ShowMeVO()
		{
			
		}
		
		public com.elroria.actionRTS.balancing.gen.enums.ConditionType ConditionType
		{
			get; set;
		}

		public int Data
		{
			get; set;
		}
	}
}
