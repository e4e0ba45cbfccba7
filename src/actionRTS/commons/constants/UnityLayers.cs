/*
 * Layer names as string constants: Unity's built-in layers plus Attackable, Obstacles and Terrain.
 */
namespace com.elroria.actionRTS.commons.constants
{
	public class UnityLayers
	{
		public const string Default = "Default";
		public const string TransparentFX = "TransparentFX";
		public const string IgnoreRaycast = "Ignore Raycast";
		public const string Water = "Water";
		public const string UI = "UI";
		public const string Attackable = "Attackable";
		public const string Obstacles = "Obstacles";
		public const string Terrain = "Terrain";
	}
}
