namespace com.elroria.actionRTS.balancing.constants
{
	public partial class ItemIDs
	{
	}
}
