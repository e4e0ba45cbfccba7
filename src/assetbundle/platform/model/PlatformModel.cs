/*
 * Holds the platform descriptor chosen at startup by the platform detection command.
 */
using com.elroria.assetbundle.platform.platforms;

namespace com.elroria.assetbundle.platform.model
{
	public class PlatformModel : IPlatformModel
	{
		public PlatformModel()
		{
		}

		//Properties

		public APlatform CurrentPlatform { get; set; }
	}
}
