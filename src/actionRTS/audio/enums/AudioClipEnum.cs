/*
 * Names the audio clips as enum members with implicit values from zero: None is 0, basemanagement
 * music 1, gameplay music 2, and the sound effects 3 to 42. The sound effect names follow an
 * SFX_Category_Name pattern and are sorted alphabetically, so a clip added in its sorted place
 * renumbers every clip after it, and so does any stored number.
 */
namespace com.elroria.actionRTS.audio.enums
{
    /// <summary>
    /// Enum containing audioclips names.
    /// </summary>
    public enum AudioClipEnum
    {
        //The first 3 are reserved for starting screen, music and gameplay.
        None,
        Music_Basemanagement_Basemanagement,
        Music_Gameplay_Gameplay,

        //Rest of soundclips was (alphabetical) generated from files.
        SFX_Combat_AirstrikeImpact,
        SFX_Combat_AirstrikeMovement,
        SFX_Combat_AntiAirTowerBulletsImpact,
        SFX_Combat_AntiAirTowerShoot,
        SFX_Combat_AntiTankGunBulletImpact,
        SFX_Combat_AntiTankGunShoot,
        SFX_Combat_AtmoNeutral,
        SFX_Combat_BoxCollect,
        SFX_Combat_BuildingsDestroyed,
        SFX_Combat_Defeat,
        SFX_Combat_FavelaDestroyed,
        SFX_Combat_HeavyGunTowerBulletImpact,
        SFX_Combat_HeavyGunTowerShoot,
        SFX_Combat_HeavyHeliConfirm,
        SFX_Combat_HeavyHeliDestruction,
        SFX_Combat_HeavyHeliSelect,
        SFX_Combat_HeavyTankConfirm,
        SFX_Combat_HeavyTankSelect,
        SFX_Combat_HeliConfirm,
        SFX_Combat_HeliDamagesBuilding,
        SFX_Combat_HeliIdle,
        SFX_Combat_HeliMove,
        SFX_Combat_HeliSelect,
        SFX_Combat_HeliShoot,
        SFX_Combat_MortarImpact,
        SFX_Combat_RocketFired,
        SFX_Combat_RocketImpact,
        SFX_Combat_StandardTankConfirmed,
        SFX_Combat_StandardTankDestruction,
        SFX_Combat_StandardTankIdle,
        SFX_Combat_StandardTankMove,
        SFX_Combat_StandardTankSelect,
        SFX_Combat_StandardTankShoot,
        SFX_Combat_TankDamagesBuilding,
        SFX_Combat_TreeDestroyed,
        SFX_Combat_Victory,
        /// <summary>
        /// The GUI clips come after the combat clips because Combat sorts before GUI, and
        /// SFX_GUI_Cancel is 39.
        /// </summary>
        SFX_GUI_Cancel,
        SFX_GUI_GeneralTap,
        SFX_GUI_GeneralTapUnitSelect,
        SFX_GUI_GeneralTargetSelect
        

        }
}
