/*
 * Payload for founding an alliance: the name, the description, and whether to create it for free.
 * ToString prints only the description and name and leaves out CreateForFree.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos
{
	public class FoundAllianceVo
	{
		#region -->> Properties
		public bool CreateForFree { get; set; }
		public string Description { get; set; }
		public string Name { get; set; }
		#endregion

		#region -->> Overridden methods
		public override string ToString()
		{
			return $"{nameof(this.Description)}: {this.Description}, {nameof(this.Name)}: {this.Name}";
		}
		#endregion
	}
}
