/*
 * Brace-wrapped placeholder tokens. Those in use serve as keys in the replacement Hashtables given
 * to Localize.Text, such as {BUILDINGNAME} mapped to a localized building name, so code and
 * translated strings spell each token the same way.
 */
namespace com.elroria.actionRTS.localization.config
{
	/// <summary>
	/// Represent the TextReplacementConstants of the game.
	/// </summary>
	public class TextReplacementConstants
	{
		public const string Playername = "{PLAYERNAME}";
		public const string Buildingname = "{BUILDINGNAME}";
		public const string Currencyname = "{CURRENCYNAME}";
		public const string Unitlevel = "{UNITLEVEL}";
		public const string Sagamaplevel = "{SAGAMAPLEVEL}";
		public const string Difficulty = "{DIFFICULTY}";
		public const string Supporttoolname = "{SUPPORTTOOLNAME}";
		public const string Supporttoollevel = "{SUPPORTTOOLLEVEL}";
		/// <summary>
		/// These numeric-index tokens differ from the named ones; NumberLocalizer's default
		/// wrapping replacement is the same "{0}" string, written there as a literal rather than
		/// through this constant.
		/// </summary>
		public const string NumberPlaceholder0 = "{0}";
		public const string Buildinglevel = "{BUILDINGLEVEL}";
		public const string Playerlevel = "{PLAYERLEVEL}";
		public const string Staramount = "{STARAMOUNT}";
		public const string Unitxpgained = "{UNITXPGAINED}";
		public const string NumberPlaceholder1 = "{1}";
		public const string Unitname = "{UNITNAME}";
		public const string Weeks = "{WEEKS}";
		public const string Months = "{MONTHS}";
		public const string Minutes = "{MINUTES}";
		public const string Hours = "{HOURS}";
		public const string Amount = "{AMOUNT}";
		/// <summary>
		/// DurationLocalizer maps this token to the formatted duration when a wrapping text id is
		/// set.
		/// </summary>
		public const string Time = "{TIME}";
		public const string Enemyname = "{ENEMYNAME}";
		public const string Minlevel = "{MINLEVEL}";
		public const string Maxlevel = "{MAXLEVEL}";
		public const string Unitamount = "{UNITAMOUNT}";
		public const string Days = "{DAYS}";
		public const string Lootboxesopened = "{LOOTBOXESOPENED}";
		public const string Lootboxesgained = "{LOOTBOXESGAINED}";
		public const string Researchname = "{RESEARCHNAME}";
		public const string Researchlevel = "{RESEARCHLEVEL}";
		public const string Sublevel = "{SUBLEVEL}";
		public const string Xp = "{XP}";
		public const string Alliancename = "{ALLIANCENAME}";
		public const string Boostername = "{BOOSTERNAME}";
		/// <summary>
		/// LocalizeUtil's consumable tier text pairs this with Boostername and stores the tier as
		/// an int, not as a string.
		/// </summary>
		public const string Tier = "{TIER}";
		public const string Language = "{LANGUAGE}";
	}
}
