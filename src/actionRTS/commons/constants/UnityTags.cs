/*
 * Tag names as string constants: Unity's built-in tags first, then game tags for terrain, units,
 * buildings, defences, projectiles and effects. Const values compile into callers, so after a
 * rename, dependent assemblies must be rebuilt and the project's tags must match.
 */
namespace com.elroria.actionRTS.commons.constants
{
	public class UnityTags
	{
		public const string Untagged = "Untagged";
		public const string Respawn = "Respawn";
		public const string Finish = "Finish";
		public const string EditorOnly = "EditorOnly";
		public const string MainCamera = "MainCamera";
		public const string Player = "Player";
		public const string GameController = "GameController";
		public const string Terrain = "Terrain";
		public const string Unit = "Unit";
		public const string Tower = "Tower";
		public const string Building = "Building";
		public const string MoveTarget = "MoveTarget";
		public const string Decoration = "Decoration";
		public const string SpawnTile = "SpawnTile";
		public const string BuildingSlot = "BuildingSlot";
		public const string Projectile = "Projectile";
		public const string Explosion = "Explosion";
		public const string DefenseSlot = "DefenseSlot";
		public const string DefenseItem = "DefenseItem";
	}
}
