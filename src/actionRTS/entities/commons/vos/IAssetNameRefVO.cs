/*
 * Anything that refers to an asset by a settable name.
 */
namespace com.elroria.actionRTS.entities.commons.vos
{
	public interface IAssetNameRefVO
	{
		string AssetName { get; set; }
    }
}
