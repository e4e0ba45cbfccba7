/*
 * Holds the current platform as a settable APlatform instance.
 */
using com.elroria.assetbundle.platform.platforms;

namespace com.elroria.assetbundle.platform.model
{
	public interface IPlatformModel
	{
		APlatform CurrentPlatform { get; set; }
	}
}
