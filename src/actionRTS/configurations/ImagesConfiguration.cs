// ReSharper disable InconsistentNaming
using UnityEngine;
namespace com.elroria.actionRTS.configurations
{
	using commons.collections;

	/// <summary>
	/// Serializable Asset file, so the designer has it easier to set up the required images
	/// </summary>
	[CreateAssetMenu(fileName = AssetName, menuName = AssetName, order = 999)]
	public class ImagesConfiguration : ScriptableObject
	{
		public const string AssetName = "ImagesConfiguration";

		public SpriteList BuildingSprites;
		public SpriteList SupportToolSprites;
		public SpriteList UnitSprites;

		/// <summary>
		/// The lists are searched in this order: buildings, units, support tools. The first match
		/// wins, so a name that appears in several lists resolves to the building sprite. A null or
		/// empty name returns false without any lookup.
		/// </summary>
		public bool TryGetSprite(string assetName, out Sprite sprite) {
			if (string.IsNullOrEmpty(assetName)) {
				sprite = null;
				return false;
			}

			if (BuildingSprites.TryGetSprite(assetName, out sprite)) {
				return true;
			}

			if (UnitSprites.TryGetSprite(assetName, out sprite)) {
				return true;
			}

			if (SupportToolSprites.TryGetSprite(assetName, out sprite)) {
				return true;
			}
			
			return false;
		}
	}
}
