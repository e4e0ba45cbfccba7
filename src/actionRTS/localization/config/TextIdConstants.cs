/*
 * Defines more than a thousand public string constants, each binding a PascalCase C# identifier to
 * a lowercase, underscore-separated key whose leading segment names an area such as generic_,
 * building_, tutorialDialog_, alert_ or social_messages_. There are no methods and no runtime
 * state, so there is no call order to keep. A caller writes TextIdConstants.Name instead of a
 * string literal, which lets the compiler reject a misspelt identifier, but the compiler never
 * checks the string value itself. Entries are neither alphabetical nor grouped by area, so related
 * keys often sit far apart and are best found by searching values.
 */
namespace com.elroria.actionRTS.localization.config {
	/// <summary>
	/// Has only const members, and a const field is implicitly static, so every use goes through
	/// the type name and an instance would carry no data. The C# compiler copies each const value
	/// into every use site. An assembly built against an older value keeps that old string until it
	/// is rebuilt. Two identical identifiers fail to compile, but two constants may hold the same
	/// value without any error, so nothing here guarantees that keys are unique.
	/// </summary>
	public class TextIdConstants {

		/// <summary>
		/// Identifiers follow one mechanical rule. Split the value at underscores, raise the first
		/// letter of each segment, keep the rest of the segment unchanged, and join the pieces. For
		/// example, "alliance_feature_chat_systemMessage_left" splits into alliance, feature, chat,
		/// systemMessage and left, which join to AllianceFeatureChatSystemMessageLeft. The camel
		/// hump inside systemMessage survives untouched.
		/// </summary>
		public const string AllianceFeatureChatSystemMessageLeft = "alliance_feature_chat_systemMessage_left";
		/// <summary>
		/// Point-event dialog descriptions differ only in their last segment. The variants in this
		/// class are alliance, weekly, daily and noAlliance. A caller that picks one of them by
		/// case must reference each constant separately, because no shared value gets a suffix
		/// appended at runtime.
		/// </summary>
		public const string EventPointEventDialogDescriptionAlliance = "event_pointEvent_dialog_description_alliance";
		/// <summary>
		/// Under generic_attribute_name_, storage capacity keys exist for steel and fuel, with
		/// internal variants as well. A titanium storage capacity key appears only under
		/// popover_buildingStat_info_, so there is no generic_attribute_name_ constant to pair with
		/// that popover text.
		/// </summary>
		public const string GenericAttributeNameSteelStorageCapacity = "generic_attribute_name_steelStorageCapacity";
		public const string GenericAttributeNameFuelStorageCapacity = "generic_attribute_name_fuelStorageCapacity";
		/// <summary>
		/// Teaching-tutorial keys end in a three-digit, zero-padded suffix joined to the topic by
		/// an underscore. The identifier drops that underscore, so "antiAir_140" becomes
		/// AntiAir140. The suffixes in this class are not a continuous run and are scattered
		/// through the file, so each step must be referenced by its own constant.
		/// </summary>
		public const string TutorialDialogTeachingAntiAir140 = "tutorialDialog_teaching_antiAir_140";
		/// <summary>
		/// The leading zero is part of the key. "tutorialDialog_tutorial_040" and
		/// "tutorialDialog_tutorial_40" are different strings, and the identifier
		/// TutorialDialogTutorial040 keeps the zero so that the two cannot be confused.
		/// </summary>
		public const string TutorialDialogTutorial040 = "tutorialDialog_tutorial_040";
		/// <summary>
		/// When a segment ends in a digit and the suffix begins with one, the identifier runs them
		/// together. "sagaMapChapter1Level2_030" becomes …Level2030, so the boundary between the
		/// level digit and the step suffix can only be seen in the value.
		/// </summary>
		public const string TutorialDialogTeachingSagaMapChapter1Level2030 = "tutorialDialog_teaching_sagaMapChapter1Level2_030";
		public const string TutorialDialogTutorial150 = "tutorialDialog_tutorial_150";
		/// <summary>
		/// Building texts come as name and description keys that share their middle segment, for
		/// example building_name_fuelStorage and building_description_fuelStorage. Each building
		/// name key here has a description key, but the two members of a pair usually sit far apart
		/// in the file.
		/// </summary>
		public const string BuildingDescriptionFuelStorage = "building_description_fuelStorage";
		public const string BuildingDescriptionFuelProductionBuilding = "building_description_fuelProductionBuilding";
		public const string BuildingDescriptionComboTower = "building_description_comboTower";
		public const string BuildingDescriptionAllianceHall = "building_description_allianceHall";
		/// <summary>
		/// Each current-processes section has a _title key and a matching empty-state key that
		/// starts with "no". Examples are buildingConstruction_title with noBuildingConstruction,
		/// research_title with noResearch, unitRepair_title with noRepair, upgradingDefenses_title
		/// with noUpgradingDefenses, and supportToolUpgrade_title with noSupportToolUpgrade. The
		/// empty-state name is not always the title segment with "no" in front: unitRepair pairs
		/// with noRepair.
		/// </summary>
		public const string CurrentProcessesDialogNoBuildingConstruction = "currentProcesses_dialog_noBuildingConstruction";
		public const string CurrentProcessesDialogTitle = "currentProcesses_dialog_title";
		public const string TutorialDialogTeachingSagaMapChapter1Level2020 = "tutorialDialog_teaching_sagaMapChapter1Level2_020";
		public const string TutorialDialogTeachingSagaMapChapter1Level2010 = "tutorialDialog_teaching_sagaMapChapter1Level2_010";
		/// <summary>
		/// Target-type keys use extra underscore segments rather than camel case.
		/// "unit_stat_target_type_ground_air" therefore becomes UnitStatTargetTypeGroundAir. The
		/// family also has ground, air and a bare unit_stat_target_type key.
		/// </summary>
		public const string UnitStatTargetTypeGround = "unit_stat_target_type_ground";
		/// <summary>
		/// The quest dialog has one general title key, quest_dialog_title, plus one title key per
		/// section: economy, military, social and reccomendedQuest. The identifier copies the
		/// section segment exactly as the value spells it.
		/// </summary>
		public const string QuestDialogEconomyTitle = "quest_dialog_economy_title";
		/// <summary>
		/// Each of the fourteen quest types in this class has a pair of keys,
		/// quest_&lt;type&gt;_description and quest_&lt;type&gt;_flavor. Examples are destroy,
		/// collect, spend, joinAlliance and defenseLevel. The two halves of each pair are placed
		/// apart, and the type segment is camel case, as in lootPvpDefending.
		/// </summary>
		public const string QuestDestroyDescription = "quest_destroy_description";
		public const string QuestCollectDescription = "quest_collect_description";
		public const string QuestBuildingLevelFlavor = "quest_buildingLevel_flavor";
		/// <summary>
		/// Numeric suffixes are not written the same way across families. This dialog uses an
		/// underscore with two digits ("text_01"), tutorials use three digits ("_010"), and loading
		/// status keys use a bare digit with no underscore ("status3"). The identifier keeps the
		/// digits but loses the underscore, so "status3" and a hypothetical "status_3" would both
		/// map to …Status3.
		/// </summary>
		public const string MissingResourcesDialogTitle = "missingResources_dialog_title";
		/// <summary>
		/// The missing-hard-currency dialog has the same parts as the missing-resources dialog
		/// (title, text, container_title, button_buy), but its text key carries no numeric suffix.
		/// </summary>
		public const string MissingHardCurrencyDialogButtonBuy = "missingHardCurrency_dialog_button_buy";
		/// <summary>
		/// Player-level and unit-level texts use different prefixes. This key is "levelUp_dialog_",
		/// while the unit variants add a segment, "levelUp_unit_dialog_", which gives identifiers
		/// such as LevelUpUnitDialogLevelCap.
		/// </summary>
		public const string LevelUpDialogTitle = "levelUp_dialog_title";
		/// <summary>
		/// In generic_*level_info keys, "level" is written in lower case and glued to the previous
		/// word, as in unitlevel, sagamaplevel, buildinglevel and playerlevel. Because only a
		/// segment's first letter is raised, the identifiers keep the lower-case l:
		/// GenericUnitlevelInfo, not GenericUnitLevelInfo.
		/// </summary>
		public const string GenericUnitlevelInfo = "generic_unitlevel_info";
		public const string QuestHaveUnlockedSagaMapLevelDescription = "quest_haveUnlockedSagaMapLevel_description";
		public const string QuestDialogReccomendedQuestTitle = "quest_dialog_reccomendedQuest_title";
		public const string GenericSagamaplevelInfo = "generic_sagamaplevel_info";
		/// <summary>
		/// The generic_resource_ keys do not share one casing style. Most are camel case, such as
		/// pvpPoints, hardCurrency and mightPoints, but unitxp and playerxp are all lower case. As
		/// a result GenericResourceUnitxp and GenericAttributeNameUnitXp differ in casing even
		/// though both refer to unit XP.
		/// </summary>
		public const string GenericResourceGold = "generic_resource_gold";
		public const string GenericResourceFuel = "generic_resource_fuel";
		/// <summary>
		/// Difficulty keys differ only in their last segment, normal or hard.
		/// </summary>
		public const string GenericDifficultyNormal = "generic_difficulty_normal";
		/// <summary>
		/// Button labels that several screens share live under generic_button_. Screen-specific
		/// buttons keep their own prefix, such as missingResources_dialog_button_buy, even when the
		/// label looks like a generic one such as generic_button_buy.
		/// </summary>
		public const string GenericButtonCancel = "generic_button_cancel";
		public const string TutorialDialogTutorial060 = "tutorialDialog_tutorial_060";
		public const string BuildingDescriptionStandardTankBuilding = "building_description_standardTankBuilding";
		public const string BuildingDescriptionStandardLandTower = "building_description_standardLandTower";
		public const string GenericAttributeNameSteelProductionRate = "generic_attribute_name_steelProductionRate";
		public const string GenericAttributeNameFuelProductionRate = "generic_attribute_name_fuelProductionRate";
		/// <summary>
		/// The *NameLevel keys of the current-processes dialog (supportToolNameLevel,
		/// unitNameLevel, researchNameLevel) keep their camel humps in a single segment.
		/// armyManagement_dialog_unitNameLevel follows the same shape under a different prefix.
		/// </summary>
		public const string CurrentProcessesDialogSupportToolNameLevel = "currentProcesses_dialog_supportToolNameLevel";
		public const string NoAvailableUnitsDialogTitle = "noAvailableUnits_dialog_title";
		/// <summary>
		/// Alert keys start with alert_. What follows is either one camel-case phrase, such as
		/// connectionLost_dialog_text here, or another area segment, such as alert_combat_,
		/// alert_alliance_ or alert_item_consumable_unitXp_. This means that filtering by the
		/// second segment alone does not separate the alert areas.
		/// </summary>
		public const string AlertConnectionLostDialogText = "alert_connectionLost_dialog_text";
		/// <summary>
		/// Feedback box keys are split into button, info, header and text segments. Two text
		/// variants, text_main and text_noSupport, sit elsewhere in the file.
		/// </summary>
		public const string FeedbackBoxDialogButtonSend = "feedbackBox_dialog_button_send";
		public const string TutorialDialogTutorial077 = "tutorialDialog_tutorial_077";
		/// <summary>
		/// Ranking keys have two sub-areas, ranking_basic_ and ranking_personalRanking_. Some of
		/// their segments are parallel, such as bracketAll, bracketLevelRange and bracketLevelTop,
		/// so the sub-area segment is the only thing that tells the texts apart.
		/// </summary>
		public const string RankingPersonalRankingBraveryDecay = "ranking_personalRanking_braveryDecay";
		public const string GenericResourcePvpPoints = "generic_resource_pvpPoints";
		public const string TutorialDialogTeachingAntiAir150 = "tutorialDialog_teaching_antiAir_150";
		/// <summary>
		/// Alliance join suggestions use the longest prefix path in this area:
		/// alliance_joinFound_join_suggested_. The recommended and info leaves become
		/// AllianceJoinFoundJoinSuggested…, and the no-suggestions variants branch at the fourth
		/// segment.
		/// </summary>
		public const string AllianceJoinFoundJoinSuggestedRecommended = "alliance_joinFound_join_suggested_recommended";
		public const string AllianceJoinFoundJoinSuggestedInfo = "alliance_joinFound_join_suggested_info";
		public const string AllianceJoinFoundJoinNoSuggestionsInfo = "alliance_joinFound_join_noSuggestions_info";
		public const string AllianceJoinFoundJoinNoSuggestionsFoundFreeButton = "alliance_joinFound_join_noSuggestions_foundFree_button";
		/// <summary>
		/// The Google Play sign-out alert lives under alert_. The related dialog and achievement
		/// keys live under googlePlay_ near the end of the file.
		/// </summary>
		public const string AlertGooglePlaySignedOut = "alert_googlePlay_signedOut";
		/// <summary>
		/// Item categories appear under four prefixes. popover_itemShop_category_ and
		/// shop_dialog_items_category_ each have unitXp, unitCombat, unitBooster, defenseCombat and
		/// defenseBooster. inventory_dialog_category_ has only the four combat and booster
		/// categories. popover_inventory_category_ has all five.
		/// </summary>
		public const string PopoverItemShopCategoryUnitXp = "popover_itemShop_category_unitXp";
		public const string ShopDialogItemsCategoryUnitXp = "shop_dialog_items_category_unitXp";
		public const string BuildingDescriptionHeavyTankBuilding = "building_description_heavyTankBuilding";
		public const string BuildingDescriptionHeavyLandTower = "building_description_heavyLandTower";
		/// <summary>
		/// Keys for the third level of saga chapter one follow the pattern described above.
		/// "sagaMapChapter1Level3_020" maps to …Level3020, and the steps 010 to 040 are scattered
		/// through the file rather than kept in order.
		/// </summary>
		public const string TutorialDialogTeachingSagaMapChapter1Level3020 = "tutorialDialog_teaching_sagaMapChapter1Level3_020";
		/// <summary>
		/// Teaching keys for the heavy tank building use the same three-digit suffix scheme. The
		/// building and the unit have separate topics (heavyTankBuilding and heavyTank), so their
		/// step keys never collide even when the suffixes match.
		/// </summary>
		public const string TutorialDialogTeachingHeavyTankBuilding070 = "tutorialDialog_teaching_heavyTankBuilding_070";
		public const string TutorialDialogTeachingHeavyTankBuilding050 = "tutorialDialog_teaching_heavyTankBuilding_050";
		public const string TutorialDialogTeachingHeavyTankBuilding030 = "tutorialDialog_teaching_heavyTankBuilding_030";
		public const string CurrentProcessesDialogNoUpgradingDefenses = "currentProcesses_dialog_noUpgradingDefenses";
		public const string TutorialDialogTutorial074 = "tutorialDialog_tutorial_074";
		public const string TutorialDialogTutorial071 = "tutorialDialog_tutorial_071";
		/// <summary>
		/// This key differs from UnitStatTargetTypeGround only in its last segment. The combined
		/// ground and air case is a separate two-segment key, not the two values joined together.
		/// </summary>
		public const string UnitStatTargetTypeAir = "unit_stat_target_type_air";
		/// <summary>
		/// Heavy tank teaching steps use the three-digit suffix scheme. The identifier keeps all
		/// three digits, so TutorialDialogTeachingHeavyTank110 and …HeavyTank010 stay distinct.
		/// </summary>
		public const string TutorialDialogTeachingHeavyTank110 = "tutorialDialog_teaching_heavyTank_110";
		public const string TutorialDialogTeachingHeavyTank150 = "tutorialDialog_teaching_heavyTank_150";
		public const string QuestDestroyFlavor = "quest_destroy_flavor";
		public const string QuestCollectFlavor = "quest_collect_flavor";
		public const string QuestBuildingLevelDescription = "quest_buildingLevel_description";
		/// <summary>
		/// This headline key starts with questCompleted_ rather than quest_, so a search for values
		/// that begin with "quest_" misses it.
		/// </summary>
		public const string QuestCompletedDialogHeadline = "questCompleted_dialog_headline";
		/// <summary>
		/// The two text keys differ only in the last two digits. Both digits are kept in the
		/// identifier, which gives …Text01 and …Text02.
		/// </summary>
		public const string MissingResourcesDialogText02 = "missingResources_dialog_text_02";
		public const string MissingResourcesDialogText01 = "missingResources_dialog_text_01";
		public const string MissingResourcesDialogContainerTitle = "missingResources_dialog_container_title";
		public const string MissingResourcesDialogButtonBuy = "missingResources_dialog_button_buy";
		public const string MissingHardCurrencyDialogTitle = "missingHardCurrency_dialog_title";
		public const string MissingHardCurrencyDialogText = "missingHardCurrency_dialog_text";
		public const string MissingHardCurrencyDialogContainerTitle = "missingHardCurrency_dialog_container_title";
		public const string QuestDialogTitle = "quest_dialog_title";
		public const string QuestDialogMilitaryTitle = "quest_dialog_military_title";
		/// <summary>
		/// Resource names for titanium and steel share the generic_resource_ prefix with gold, fuel
		/// and the point resources. Which resource is meant depends only on the last segment.
		/// </summary>
		public const string GenericResourceTitanium = "generic_resource_titanium";
		public const string GenericResourceSteel = "generic_resource_steel";
		/// <summary>
		/// The generic loading keys include info, complete, status1 to status4 and error1 to
		/// error3, all with the digit attached straight to the word. The status keys appear in the
		/// file in descending order.
		/// </summary>
		public const string GenericLoadingInfo = "generic_loading_info";
		/// <summary>
		/// generic_information_ has three leaves: levelRequirement, new and comingSoon. The
		/// camel-case leaves keep their humps in the identifier.
		/// </summary>
		public const string GenericInformationLevelRequirement = "generic_information_levelRequirement";
		public const string GenericDifficultyHard = "generic_difficulty_hard";
		public const string GenericDialogTitle = "generic_dialog_title";
		public const string GenericCostsFree = "generic_costs_free";
		/// <summary>
		/// Container titles share generic_container_title_ and differ only in the last segment:
		/// unlocks, rewards, costs, attributes and requirements.
		/// </summary>
		public const string GenericContainerTitleUnlocks = "generic_container_title_unlocks";
		public const string GenericContainerTitleRewards = "generic_container_title_rewards";
		public const string GenericContainerTitleCosts = "generic_container_title_costs";
		public const string GenericContainerTitleAttributes = "generic_container_title_attributes";
		public const string GenericButtonYes = "generic_button_yes";
		public const string GenericButtonShowme = "generic_button_showme";
		public const string GenericButtonOkay = "generic_button_okay";
		public const string GenericButtonNo = "generic_button_no";
		public const string GenericButtonNext = "generic_button_next";
		public const string GenericButtonMore = "generic_button_more";
		public const string GenericButtonLess = "generic_button_less";
		public const string GenericButtonInstant = "generic_button_instant";
		public const string GenericButtonCollect = "generic_button_collect";
		public const string GenericButtonBack = "generic_button_back";
		public const string GenericBuildinglevelInfo = "generic_buildinglevel_info";
		/// <summary>
		/// These battle-result segments begin with a capital letter in the value, as in
		/// "PlayerWon". Raising the first letter changes nothing, so the identifier would look the
		/// same if the value began in lower case. The exact value is the only reliable form.
		/// </summary>
		public const string GenericBattleResultPlayerWon = "generic_battleResult_PlayerWon";
		public const string GenericBattleResultPlayerLost = "generic_battleResult_PlayerLost";
		public const string GenericBattleResultOfflineBattle = "generic_battleResult_OfflineBattle";
		public const string GenericBattleResultInvalidBattle = "generic_battleResult_InvalidBattle";
		/// <summary>
		/// The advisor and antagonist name keys each come as a full key and a _short key. The
		/// suffix segment becomes Short in the identifier, as in GenericAdvisorNameShort.
		/// </summary>
		public const string GenericAdvisorNameShort = "generic_advisor_name_short";
		public const string GenericAdvisorName = "generic_advisor_name";
		public const string WarningDialogTitle = "warning_dialog_title";
		/// <summary>
		/// Main tutorial keys use the three-digit suffix. The file holds a descending run from 270
		/// down to 010 plus scattered extra steps such as 011, 012, 021, 071 to 078, 040, 060 and
		/// 150. Any step needs its own constant.
		/// </summary>
		public const string TutorialDialogTutorial270 = "tutorialDialog_tutorial_270";
		public const string TutorialDialogTutorial250 = "tutorialDialog_tutorial_250";
		public const string TutorialDialogTutorial240 = "tutorialDialog_tutorial_240";
		public const string TutorialDialogTutorial230 = "tutorialDialog_tutorial_230";
		public const string TutorialDialogTutorial220 = "tutorialDialog_tutorial_220";
		public const string TutorialDialogTutorial210 = "tutorialDialog_tutorial_210";
		public const string TutorialDialogTutorial200 = "tutorialDialog_tutorial_200";
		public const string TutorialDialogTutorial190 = "tutorialDialog_tutorial_190";
		public const string TutorialDialogTutorial180 = "tutorialDialog_tutorial_180";
		public const string TutorialDialogTutorial170 = "tutorialDialog_tutorial_170";
		public const string TutorialDialogTutorial160 = "tutorialDialog_tutorial_160";
		public const string TutorialDialogTutorial140 = "tutorialDialog_tutorial_140";
		public const string TutorialDialogTutorial130 = "tutorialDialog_tutorial_130";
		public const string TutorialDialogTutorial120 = "tutorialDialog_tutorial_120";
		public const string TutorialDialogTutorial110 = "tutorialDialog_tutorial_110";
		public const string TutorialDialogTutorial100 = "tutorialDialog_tutorial_100";
		public const string TutorialDialogTutorial090 = "tutorialDialog_tutorial_090";
		public const string TutorialDialogTutorial070 = "tutorialDialog_tutorial_070";
		public const string TutorialDialogTutorial050 = "tutorialDialog_tutorial_050";
		public const string TutorialDialogTutorial030 = "tutorialDialog_tutorial_030";
		public const string TutorialDialogTutorial020 = "tutorialDialog_tutorial_020";
		public const string TutorialDialogTutorial010 = "tutorialDialog_tutorial_010";
		/// <summary>
		/// The unit level cap teaching topic has only two steps here, 010 and 020. The identifier
		/// keeps the padded suffix, as in TutorialDialogTeachingUnitLevelCap010.
		/// </summary>
		public const string TutorialDialogTeachingUnitLevelCap020 = "tutorialDialog_teaching_unitLevelCap_020";
		public const string TutorialDialogTeachingUnitLevelCap010 = "tutorialDialog_teaching_unitLevelCap_010";
		/// <summary>
		/// "threeStarVictoryPVE" keeps its upper-case PVE in the identifier,
		/// QuestThreeStarVictoryPVEFlavor, because only a segment's first letter is ever raised.
		/// The one-star counterpart follows the same pattern.
		/// </summary>
		public const string QuestThreeStarVictoryPVEFlavor = "quest_threeStarVictoryPVE_flavor";
		public const string QuestThreeStarVictoryPVEDescription = "quest_threeStarVictoryPVE_description";
		public const string QuestSpendFlavor = "quest_spend_flavor";
		public const string QuestSpendDescription = "quest_spend_description";
		public const string QuestHaveUnlockedSagaMapLevelFlavor = "quest_haveUnlockedSagaMapLevel_flavor";
		/// <summary>
		/// Battle detail keys sit under battleDetail_dialog_, with leaves for the text, unit XP
		/// info, the unit overview title, loot boxes, navigation buttons, defeat help and
		/// invalid-battle texts.
		/// </summary>
		public const string BattleDetailDialogText = "battleDetail_dialog_text";
		/// <summary>
		/// Combat-placement alerts are single camel-case phrases after alert_, so each whole phrase
		/// becomes one identifier segment: AlertTryingToSpawnOutsideOfSpawnZone.
		/// </summary>
		public const string AlertTryingToSpawnOutsideOfSpawnZone = "alert_tryingToSpawnOutsideOfSpawnZone";
		public const string AlertTappingPermaLockedSlot = "alert_tappingPermaLockedSlot";
		public const string AlertTappingAnAlreadySelectedUnit = "alert_tappingAnAlreadySelectedUnit";
		public const string AlertDisconnected = "alert_disconnected";
		/// <summary>
		/// The retreat dialog has a title key, a text key and a third key,
		/// retreat_dialog_generic_text, which appears much later in the file. All three share the
		/// retreat_dialog_ prefix.
		/// </summary>
		public const string RetreatDialogTitle = "retreat_dialog_title";
		public const string RetreatDialogText = "retreat_dialog_text";
		public const string BattleScreenRetreat = "battleScreen_retreat";
		public const string BattleScreenCancelAction = "battleScreen_cancelAction";
		/// <summary>
		/// The three unit XP info variants (normal, max, levelUp) differ only in their last
		/// segment, so a caller that picks one must branch across three separate constants.
		/// </summary>
		public const string BattleDetailDialogUnitXpInfoNormal = "battleDetail_dialog_unitXpInfo_normal";
		public const string BattleDetailDialogUnitXpInfoMax = "battleDetail_dialog_unitXpInfo_max";
		public const string BattleDetailDialogUnitXpInfoLevelUp = "battleDetail_dialog_unitXpInfo_levelUp";
		public const string BattleDetailDialogUnitOverviewTitle = "battleDetail_dialog_unitOverview_title";
		/// <summary>
		/// Each of the six unit name keys here (heavyTank, heavyHeli, standardTank, standardHeli,
		/// SecondStandardTank, mortarTank) has a full form and a _short form. The two forms of a
		/// unit are placed apart in the file.
		/// </summary>
		public const string UnitNameHeavyTankShort = "unit_name_heavyTank_short";
		public const string UnitNameHeavyHeliShort = "unit_name_heavyHeli_short";
		public const string UnitNameHeavyHeli = "unit_name_heavyHeli";
		/// <summary>
		/// Upgrade and construction confirmation dialogs each have a normal button key and an
		/// instant button key. The instant variant keeps its camel hump in one segment, as in
		/// instantUpgrade and instantBuild.
		/// </summary>
		public const string UpgradeConfirmationDialogButtonUpgrade = "upgradeConfirmation_dialog_button_upgrade";
		public const string UpgradeConfirmationDialogButtonInstantUpgrade = "upgradeConfirmation_dialog_button_instantUpgrade";
		/// <summary>
		/// The unlock slot dialog keys share unlockSlot_dialog_. Its two info texts branch under
		/// text_info… into infoLevel and infoFunction.
		/// </summary>
		public const string UnlockSlotDialogTitle = "unlockSlot_dialog_title";
		public const string UnlockSlotDialogTextInfoLevel = "unlockSlot_dialog_text_infoLevel";
		public const string UnlockSlotDialogTextInfoFunction = "unlockSlot_dialog_text_infoFunction";
		public const string UnlockSlotDialogContainerTitle = "unlockSlot_dialog_container_title";
		public const string UnlockSlotDialogButton = "unlockSlot_dialog_button";
		/// <summary>
		/// Payment shop info keys differ only in the last camel-case segment. Another sibling,
		/// purchaseFailed, sits much later in the file, and dialog_title uses a separate segment
		/// path.
		/// </summary>
		public const string PaymentShopInfoShopUnavailable = "paymentShop_info_shopUnavailable";
		public const string PaymentShopInfoPurchaseCredited = "paymentShop_info_purchaseCredited";
		public const string PaymentShopInfoProcessingPurchase = "paymentShop_info_processingPurchase";
		public const string PaymentShopInfoLoadingContent = "paymentShop_info_loadingContent";
		public const string PaymentShopInfoGoogleAccount = "paymentShop_info_googleAccount";
		public const string PaymentShopDialogTitle = "paymentShop_dialog_title";
		public const string ConstructionConfirmationDialogButtonInstantBuild = "constructionConfirmation_dialog_button_instantBuild";
		public const string ConstructionConfirmationDialogButtonBuild = "constructionConfirmation_dialog_button_build";
		/// <summary>
		/// The construction busy dialog has title, text, container title, container text and an
		/// instant-finish button key. The container keys add a container_ segment before the leaf.
		/// </summary>
		public const string ConstructionBusyDialogTitle = "constructionBusy_dialog_title";
		public const string ConstructionBusyDialogText = "constructionBusy_dialog_text";
		public const string ConstructionBusyDialogContainerTitle = "constructionBusy_dialog_container_title";
		public const string ConstructionBusyDialogContainerText = "constructionBusy_dialog_container_text";
		public const string ConstructionBusyDialogButtonInstantFinish = "constructionBusy_dialog_button_instantFinish";
		/// <summary>
		/// Building name keys use the same middle segment as their building_description_ partners.
		/// Together with the PVP suffixed variants further down, this forms the building text set.
		/// </summary>
		public const string BuildingNameUnitXpBoosterBuilding = "building_name_unitXpBoosterBuilding";
		public const string BuildingNameTankBarrier = "building_name_tankBarrier";
		public const string BuildingNameSupportToolBuilding = "building_name_supportToolBuilding";
		public const string BuildingNameSteelStorage = "building_name_steelStorage";
		public const string BuildingNameSteelProductionBuilding = "building_name_steelProductionBuilding";
		public const string BuildingNameStealthLandTower = "building_name_stealthLandTower";
		public const string BuildingNameStandardTankBuilding = "building_name_standardTankBuilding";
		public const string BuildingNameStandardLandTower = "building_name_standardLandTower";
		public const string BuildingNameStandardHeliBuilding = "building_name_standardHeliBuilding";
		public const string BuildingNameStandardAirTower = "building_name_standardAirTower";
		public const string BuildingNameResearchLab = "building_name_researchLab";
		public const string BuildingNameMine = "building_name_mine";
		public const string BuildingNameHeavyTankBuilding = "building_name_heavyTankBuilding";
		public const string BuildingNameHeavyLandTower = "building_name_heavyLandTower";
		public const string BuildingNameHeavyHeliBuilding = "building_name_heavyHeliBuilding";
		public const string BuildingNameHeavyAirTower = "building_name_heavyAirTower";
		public const string BuildingNameHeadquarter = "building_name_headquarter";
		public const string BuildingNameGate = "building_name_gate";
		public const string BuildingNameFuelStorage = "building_name_fuelStorage";
		public const string BuildingNameFuelProductionBuilding = "building_name_fuelProductionBuilding";
		public const string BuildingNameComboTower = "building_name_comboTower";
		public const string BuildingNameAllianceHall = "building_name_allianceHall";
		public const string BuildingDescriptionUnitXpBoosterBuilding = "building_description_unitXpBoosterBuilding";
		public const string BuildingDescriptionTankBarrier = "building_description_tankBarrier";
		public const string BuildingDescriptionSupportToolBuilding = "building_description_supportToolBuilding";
		public const string BuildingDescriptionSteelStorage = "building_description_steelStorage";
		public const string BuildingDescriptionSteelProductionBuilding = "building_description_steelProductionBuilding";
		public const string BuildingDescriptionStealthLandTower = "building_description_stealthLandTower";
		public const string BuildingDescriptionStandardHeliBuilding = "building_description_standardHeliBuilding";
		public const string BuildingDescriptionStandardAirTower = "building_description_standardAirTower";
		public const string BuildingDescriptionResearchLab = "building_description_researchLab";
		public const string BuildingDescriptionMine = "building_description_mine";
		public const string BuildingDescriptionHeavyHeliBuilding = "building_description_heavyHeliBuilding";
		public const string BuildingDescriptionHeavyAirTower = "building_description_heavyAirTower";
		public const string BuildingDescriptionHeadquarter = "building_description_headquarter";
		public const string BuildingDescriptionGate = "building_description_gate";
		/// <summary>
		/// Context-menu keys mostly use camel-case leaves such as freeSkip and collectResources.
		/// One leaf, "Alliance", begins with a capital letter, which the identifier cannot show.
		/// </summary>
		public const string BuildingContextMenuUpgrade = "building_contextMenu_upgrade";
		public const string BuildingContextMenuSkip = "building_contextMenu_skip";
		/// <summary>
		/// The leave-game alert has a dialog_title key and a dialog_text key. Here the text key is
		/// declared before the title key, so the declaration order carries no meaning.
		/// </summary>
		public const string AlertLeaveGameDialogText = "alert_leaveGame_dialog_text";
		public const string AlertLeaveGameDialogTitle = "alert_leaveGame_dialog_title";
		public const string GenericAttributeNameMaxUnitXp = "generic_attribute_name_maxUnitXp";
		/// <summary>
		/// Two separate language-name families exist. generic_language_ has polish and english as
		/// words, and language_native_ uses short language codes near the end of the file. They
		/// share no keys.
		/// </summary>
		public const string GenericLanguagePolish = "generic_language_polish";
		public const string GenericLanguageEnglish = "generic_language_english";
		/// <summary>
		/// The "internal" capacity variants add one word to the camel segment, as in
		/// internalSteelStorageCapacity. They stay distinct from the plain capacity keys declared
		/// earlier.
		/// </summary>
		public const string GenericAttributeNameInternalSteelStorageCapacity = "generic_attribute_name_internalSteelStorageCapacity";
		public const string GenericAttributeNameInternalFuelStorageCapacity = "generic_attribute_name_internalFuelStorageCapacity";
		public const string GenericAttributeNameInitialSupportPoints = "generic_attribute_name_initialSupportPoints";
		public const string GenericAttributeNameSupportPoints = "generic_attribute_name_supportPoints";
		/// <summary>
		/// The generic_misc_ keys share one prefix and differ only in the last segment: title,
		/// support, privacyPolicy, termsAndConditions, changeLanguage, sound, music, actionCamera,
		/// feedbackBox and, near the end of the file, help.
		/// </summary>
		public const string GenericMiscFeedbackBox = "generic_misc_feedbackBox";
		public const string GenericMiscActionCamera = "generic_misc_actionCamera";
		public const string GenericMiscMusic = "generic_misc_music";
		public const string GenericMiscSound = "generic_misc_sound";
		public const string GenericMiscChangeLanguage = "generic_misc_changeLanguage";
		public const string GenericMiscPrivacyPolicy = "generic_misc_privacyPolicy";
		public const string GenericMiscSupport = "generic_misc_support";
		public const string GenericMiscTermsAndConditions = "generic_misc_termsAndConditions";
		public const string GenericMiscTitle = "generic_misc_title";
		/// <summary>
		/// Number keys include "percent_plus", which uses two segments, so the identifier is
		/// GenericNumberPercentPlus. A single camel segment "percentPlus" would map to the same
		/// identifier.
		/// </summary>
		public const string GenericNumberProgress = "generic_number_progress";
		public const string GenericNumberPlus = "generic_number_plus";
		public const string GenericNumberPercentPlus = "generic_number_percent_plus";
		public const string GenericNumberPercent = "generic_number_percent";
		public const string GenericLimitReached = "generic_limit_reached";
		public const string GenericWaitingForServerInfo = "generic_waitingForServer_info";
		/// <summary>
		/// Loading status keys 1 to 3 appear here in descending order, and status4 appears later.
		/// The identifiers sort by name, not by the order in which they are declared.
		/// </summary>
		public const string GenericLoadingStatus3 = "generic_loading_status3";
		public const string GenericLoadingStatus2 = "generic_loading_status2";
		public const string GenericLoadingStatus1 = "generic_loading_status1";
		public const string CurrentProcessesDialogNoRepair = "currentProcesses_dialog_noRepair";
		public const string CurrentProcessesDialogNoResearch = "currentProcesses_dialog_noResearch";
		public const string CurrentProcessesDialogUnitNameLevel = "currentProcesses_dialog_unitNameLevel";
		public const string GenericLoadingError2 = "generic_loading_error2";
		public const string CurrentProcessesDialogSupportToolUpgradeTitle = "currentProcesses_dialog_supportToolUpgrade_title";
		public const string StageDialogStageLockedInfo = "stageDialog_stageLocked_info";
		public const string NoAvailableUnitsDialogText = "noAvailableUnits_dialog_text";
		/// <summary>
		/// Time stamp keys come in singular and plural forms for minute, hour, day, week and month.
		/// minuteLess is a separate form. A caller that chooses between singular and plural must
		/// reference both constants.
		/// </summary>
		public const string GenericTimeStampWeeks = "generic_timeStamp_weeks";
		public const string GenericTimeStampWeek = "generic_timeStamp_week";
		public const string GenericTimeStampMonths = "generic_timeStamp_months";
		public const string CurrentProcessesDialogResearchTitle = "currentProcesses_dialog_research_title";
		public const string GenericTimeStampMonth = "generic_timeStamp_month";
		public const string GenericTimeStampMinutes = "generic_timeStamp_minutes";
		public const string GenericLoadingError1 = "generic_loading_error1";
		public const string GenericTimeStampMinute = "generic_timeStamp_minute";
		public const string GenericTimeStampHours = "generic_timeStamp_hours";
		public const string GenericTimeStampHour = "generic_timeStamp_hour";
		/// <summary>
		/// The kilo and mega abbreviation keys share generic_abbreviation_ and appear far apart. No
		/// other magnitude key is declared here.
		/// </summary>
		public const string GenericAbbreviationKilo = "generic_abbreviation_kilo";
		public const string QuestOneStarVictoryPVEFlavor = "quest_oneStarVictoryPVE_flavor";
		public const string PaymentShopInfoPurchaseFailed = "paymentShop_info_purchaseFailed";
		/// <summary>
		/// The saga map stage keys come in two forms: stageNumber, and stageNumber_subNumber, which
		/// adds a segment and so maps to SagaMapStageNumberSubNumber.
		/// </summary>
		public const string SagaMapStageNumber = "sagaMap_stageNumber";
		public const string GenericLoadingError3 = "generic_loading_error3";
		/// <summary>
		/// Prime time texts use primeTime_generic_ for bonus, timeRemaining and header. The
		/// separate globalPrimeTime_ prefix holds one dialog info text.
		/// </summary>
		public const string PrimeTimeGenericBonus = "primeTime_generic_bonus";
		public const string PrimeTimeGenericTimeRemaining = "primeTime_generic_timeRemaining";
		public const string FeedbackBoxDialogInfoCharactersLeft = "feedbackBox_dialog_info_charactersLeft";
		public const string FeedbackBoxDialogButtonSupport = "feedbackBox_dialog_button_support";
		public const string FeedbackBoxDialogHeader = "feedbackBox_dialog_header";
		public const string GenericAttributeNameUnitXpGainRate = "generic_attribute_name_unitXpGainRate";
		public const string FeedbackBoxDialogTextNoSupport = "feedbackBox_dialog_text_noSupport";
		public const string TutorialDialogTeachingHeavyTank010 = "tutorialDialog_teaching_heavyTank_010";
		public const string TutorialDialogTeachingStandardHelicopterBuilding040 = "tutorialDialog_teaching_standardHelicopterBuilding_040";
		/// <summary>
		/// The unit segment here begins with an upper-case S. The identifier is the same either
		/// way, so code that builds this key from parts has to reproduce that capital letter to
		/// match this constant.
		/// </summary>
		public const string UnitNameSecondStandardTank = "unit_name_SecondStandardTank";
		public const string TutorialDialogTutorial078 = "tutorialDialog_tutorial_078";
		public const string TutorialDialogTutorial075 = "tutorialDialog_tutorial_075";
		public const string TutorialDialogTeachingStandardHelicopterBuilding010 = "tutorialDialog_teaching_standardHelicopterBuilding_010";
		public const string TutorialDialogTeachingSagaMapChapter1Level3040 = "tutorialDialog_teaching_sagaMapChapter1Level3_040";
		public const string TutorialDialogTeachingSagaMapChapter1Level3030 = "tutorialDialog_teaching_sagaMapChapter1Level3_030";
		public const string BuildingDescriptionSniperComboTower = "building_description_sniperComboTower";
		public const string TutorialDialogTeachingAntagonist030 = "tutorialDialog_teaching_antagonist_030";
		/// <summary>
		/// Social message keys use social_messages_ followed by an area such as subject,
		/// senderRecipient, info, inbox or button. Subject keys for defense outcomes branch once
		/// more, into defense_success and defense_defeat.
		/// </summary>
		public const string SocialMessagesSubjectDefenseSuccess = "social_messages_subject_defense_success";
		public const string SocialMessagesSenderRecipientAttackingPlayer = "social_messages_senderRecipient_attackingPlayer";
		public const string SocialMessagesRevengeButton = "social_messages_revenge_button";
		public const string SocialMessagesLossesHeader = "social_messages_losses_header";
		public const string SocialMessagesInfoDefenseVersus = "social_messages_info_defense_versus";
		/// <summary>
		/// The personal ranking brackets mirror the basic ranking brackets and the enemy-found
		/// brackets (All, LevelRange, LevelTop). Only the prefix separates the three sets.
		/// </summary>
		public const string RankingPersonalRankingBracketLevelRange = "ranking_personalRanking_bracketLevelRange";
		public const string RankingPersonalRankingBracketAll = "ranking_personalRanking_bracketAll";
		public const string RankingBasicHeader = "ranking_basic_header";
		public const string RankingBasicColumnPlayerName = "ranking_basic_column_playerName";
		public const string BuildingDescriptionStandardTankTowerPVP = "building_description_standardTankTowerPVP";
		public const string BuildingNameStandardTankTowerPVP = "building_name_standardTankTowerPVP";
		public const string BuildingDescriptionHeavyAirTowerPVP = "building_description_heavyAirTowerPVP";
		public const string BuildingNameSniperComboTowerPVP = "building_name_sniperComboTowerPVP";
		public const string BuildingNameSniperComboTower = "building_name_sniperComboTower";
		/// <summary>
		/// The rated and rateMe dialog keys are separate families that each have a title and a
		/// description. Their prefixes differ only by the "Me" hump.
		/// </summary>
		public const string RatedDialogTitle = "rated_dialog_title";
		public const string BattleStarObjectName = "battle_starObject_name";
		/// <summary>
		/// The loading tip keys run without gaps from 1 to 31 but are declared out of numeric
		/// order. The suffix has no padding, so a plain text sort places loadingTip_10 before
		/// loadingTip_2.
		/// </summary>
		public const string LoadingTip9 = "loadingTip_9";
		/// <summary>
		/// Point-event objective keys combine a verb and a resource in one camel segment, as in
		/// collectMightPointsDaily and spendSteel. Bare collect and spend variants also exist.
		/// </summary>
		public const string EventPointEventObjectiveCollectMightPointsDaily = "event_pointEvent_objective_collectMightPointsDaily";
		/// <summary>
		/// The package unit XP consumable has a _name key here and a _description key at the end of
		/// the file. Together they form one pair.
		/// </summary>
		public const string ConsumablePackageUnitXpName = "consumable_packageUnitXp_name";
		/// <summary>
		/// The use-consumable unit XP keys share use_consumable_unitXp_ and cover description,
		/// selectUnit, info, header and two button keys. The button keys end in _button.
		/// </summary>
		public const string UseConsumableUnitXpDescription = "use_consumable_unitXp_description";
		public const string BuildingContextMenuFreeSkip = "building_contextMenu_freeSkip";
		public const string BuildingContextMenuCollectResources = "building_contextMenu_collectResources";
		/// <summary>
		/// Building category keys share building_category_ and cover unit, resourceStorage,
		/// resourceProduction, miscellaneous and defense.
		/// </summary>
		public const string BuildingCategoryUnit = "building_category_unit";
		public const string BuildingCategoryResourceStorage = "building_category_resourceStorage";
		public const string BuildingCategoryResourceProduction = "building_category_resourceProduction";
		public const string BuildingCategoryMiscellaneous = "building_category_miscellaneous";
		public const string BuildingCategoryDefense = "building_category_defense";
		/// <summary>
		/// The building construction dialog has a title key and a text key, separate from the
		/// constructionConfirmation_ and constructionBusy_ families.
		/// </summary>
		public const string BuildingConstructionDialogTitle = "buildingConstruction_dialog_title";
		public const string BuildingConstructionDialogText = "buildingConstruction_dialog_text";
		public const string UnitNameStandardTankShort = "unit_name_standardTank_short";
		public const string UnitNameStandardTank = "unit_name_standardTank";
		public const string UnitNameStandardHeliShort = "unit_name_standardHeli_short";
		public const string UnitNameStandardHeli = "unit_name_standardHeli";
		/// <summary>
		/// Army management keys include dialog texts, repair buttons and unitNameLevel. The two
		/// repair buttons differ only in their last segment, repair and repairAll.
		/// </summary>
		public const string ArmyManagementDialogTitle = "armyManagement_dialog_title";
		public const string ArmyManagementDialogText = "armyManagement_dialog_text";
		public const string ArmyManagementDialogRequiredBuilding = "armyManagement_dialog_requiredBuilding";
		public const string ArmyManagementDialogDamagedUnits = "armyManagement_dialog_damagedUnits";
		public const string ArmyManagementDialogContainerTitle = "armyManagement_dialog_container_title";
		public const string ArmyManagementDialogButtonRepairAll = "armyManagement_dialog_button_repairAll";
		public const string ArmyManagementDialogButtonRepair = "armyManagement_dialog_button_repair";
		public const string UnitNameHeavyTank = "unit_name_heavyTank";
		public const string CurrentProcessesDialogBuildingConstructionTitle = "currentProcesses_dialog_buildingConstruction_title";
		public const string GenericTimeStampDays = "generic_timeStamp_days";
		public const string GenericTimeStampDay = "generic_timeStamp_day";
		public const string GenericResourceHardCurrency = "generic_resource_hardCurrency";
		/// <summary>
		/// This loot box title belongs to the battleDetail_dialog_ family even though it appears
		/// among unrelated keys.
		/// </summary>
		public const string BattleDetailDialogLootBoxesTitle = "battleDetail_dialog_lootBoxes_title";
		public const string GenericLoadingStatus4 = "generic_loading_status4";
		public const string GenericLoadingComplete = "generic_loading_complete";
		public const string ArmyManagementDialogUnitNameLevel = "armyManagement_dialog_unitNameLevel";
		public const string CurrentProcessesDialogResearchNameLevel = "currentProcesses_dialog_researchNameLevel";
		public const string CurrentProcessesDialogNoSupportToolUpgrade = "currentProcesses_dialog_noSupportToolUpgrade";
		public const string CurrentProcessesDialogUnitRepairTitle = "currentProcesses_dialog_unitRepair_title";
		/// <summary>
		/// The write-message and read-message keys branch at the third segment. The sender and
		/// recipient date keys use single camel segments, as in senderDate and recipientDate.
		/// </summary>
		public const string SocialMessagesWriteMessageTitle = "social_messages_writeMessage_title";
		public const string SocialMessagesWriteMessageRecipient = "social_messages_writeMessage_recipient";
		public const string SocialMessagesSubjectNoSubject = "social_messages_subject_noSubject";
		/// <summary>
		/// Battle reward subject keys branch into saga, versus and saga_subLevel. The last one has
		/// an extra segment, so its identifier ends in …SagaSubLevel.
		/// </summary>
		public const string SocialMessagesSubjectBattleRewardSaga = "social_messages_subject_battleReward_saga";
		public const string SocialMessagesSubject = "social_messages_subject";
		public const string SocialMessagesSenderRecipientSystem = "social_messages_senderRecipient_system";
		public const string SocialMessagesSenderRecipientPlayername = "social_messages_senderRecipient_playername";
		public const string SocialMessagesSenderDate = "social_messages_senderDate";
		public const string SocialMessagesRecipientDate = "social_messages_recipientDate";
		public const string SocialMessagesReadMessageTitle = "social_messages_readMessage_title";
		public const string SocialMessagesReadMessageSender = "social_messages_readMessage_sender";
		public const string SocialMessagesMessageSubject = "social_messages_message_subject";
		public const string SocialMessagesMessageContent = "social_messages_message_content";
		public const string SocialMessagesInfoNoMessages = "social_messages_info_noMessages";
		public const string SocialMessagesInfoBattleRewardSaga = "social_messages_info_battleReward_saga";
		public const string SocialMessagesInboxTitle = "social_messages_inbox_title";
		public const string SocialMessagesInboxCategoryReceived = "social_messages_inbox_categoryReceived";
		public const string SocialMessagesButtonWriteMessage = "social_messages_button_writeMessage";
		public const string SocialMessagesButtonSend = "social_messages_button_send";
		public const string SocialMessagesButtonDeleteMessage = "social_messages_button_deleteMessage";
		public const string SocialMessagesInboxCategorySent = "social_messages_inbox_categorySent";
		/// <summary>
		/// This key is the mega counterpart of GenericAbbreviationKilo under the same prefix.
		/// </summary>
		public const string GenericAbbreviationMega = "generic_abbreviation_mega";
		public const string GenericButtonReconnect = "generic_button_reconnect";
		public const string SagaMapStageNumberSubNumber = "sagaMap_stageNumber_subNumber";
		/// <summary>
		/// The invalid air strike target alert is a single camel-case phrase after alert_.
		/// </summary>
		public const string AlertInvalidAirStrikeTarget = "alert_invalidAirStrikeTarget";
		public const string QuestOneStarVictoryPVEDescription = "quest_oneStarVictoryPVE_description";
		public const string GlobalPrimeTimeDialogInfoText = "globalPrimeTime_dialog_info_text";
		public const string FeedbackBoxDialogTextMain = "feedbackBox_dialog_text_main";
		public const string SocialMessagesSubjectBattleRewardSagaSubLevel = "social_messages_subject_battleReward_saga_subLevel";
		/// <summary>
		/// The third-level saga step 010 is declared here, far from steps 020 to 040. Only the
		/// suffix orders the steps, not their place in the file.
		/// </summary>
		public const string TutorialDialogTeachingSagaMapChapter1Level3010 = "tutorialDialog_teaching_sagaMapChapter1Level3_010";
		public const string TutorialDialogTeachingResourceStorage030 = "tutorialDialog_teaching_resourceStorage_030";
		public const string TutorialDialogTeachingResourceStorage010 = "tutorialDialog_teaching_resourceStorage_010";
		public const string TutorialDialogTeachingHeavyTankBuilding040 = "tutorialDialog_teaching_heavyTankBuilding_040";
		public const string TutorialDialogTeachingHeavyTankBuilding010 = "tutorialDialog_teaching_heavyTankBuilding_010";
		public const string TutorialDialogTeachingAntiAir010 = "tutorialDialog_teaching_antiAir_010";
		public const string CurrentProcessesDialogUpgradingDefensesTitle = "currentProcesses_dialog_upgradingDefenses_title";
		/// <summary>
		/// Unit stat keys use snake-case segments such as health_points, spawn_cost, max_range and
		/// min_range. Because underscores disappear, "unit_stat_health_points" and a camel
		/// "unit_stat_healthPoints" would both give UnitStatHealthPoints.
		/// </summary>
		public const string UnitStatHealthPoints = "unit_stat_health_points";
		public const string UnitStatDamage = "unit_stat_damage";
		public const string BuildingNameStandardTankTower = "building_name_standardTankTower";
		public const string TutorialDialogTeachingStandardHelicopterBuilding050 = "tutorialDialog_teaching_standardHelicopterBuilding_050";
		public const string BuildingNameSecondStandardTankBuilding = "building_name_secondStandardTankBuilding";
		public const string BuildingNameHeavyTankTower = "building_name_heavyTankTower";
		public const string BuildingDescriptionStandardTankTower = "building_description_standardTankTower";
		public const string BuildingDescriptionHeavyTankTower = "building_description_heavyTankTower";
		public const string BuildingDescriptionSecondStandardTankBuilding = "building_description_SecondStandardTankBuilding";
		/// <summary>
		/// These context-menu leaves (store, move, info, demolish) share building_contextMenu_ with
		/// the upgrade and skip leaves declared earlier.
		/// </summary>
		public const string BuildingContextMenuStore = "building_contextMenu_store";
		public const string BuildingContextMenuMove = "building_contextMenu_move";
		public const string BuildingContextMenuInfo = "building_contextMenu_info";
		public const string BuildingContextMenuDemolish = "building_contextMenu_demolish";
		public const string TutorialDialogTeachingStandardHelicopterBuilding030 = "tutorialDialog_teaching_standardHelicopterBuilding_030";
		public const string UnitNameSecondStandardTankShort = "unit_name_SecondStandardTank_short";
		public const string TutorialDialogTutorial072 = "tutorialDialog_tutorial_072";
		/// <summary>
		/// The stealth tower teaching topic has a single step, 010, in this class.
		/// </summary>
		public const string TutorialDialogTeachingStealthTowers010 = "tutorialDialog_teaching_stealthTowers_010";
		public const string TutorialDialogTeachingStandardHelicopter010 = "tutorialDialog_teaching_standardHelicopter_010";
		public const string TutorialDialogTeachingStandardHelicopterBuilding070 = "tutorialDialog_teaching_standardHelicopterBuilding_070";
		public const string UnitStatUnitType = "unit_stat_unit_type";
		public const string UnitStatTargetTypeGroundAir = "unit_stat_target_type_ground_air";
		public const string UnitStatTargetType = "unit_stat_target_type";
		public const string UnitStatSpawnCost = "unit_stat_spawn_cost";
		public const string UnitStatMaxRange = "unit_stat_max_range";
		public const string PrimeTimeGenericHeader = "primeTime_generic_header";
		/// <summary>
		/// The defense management teaching topic has a single step, 010. The topic segment
		/// defenseManagement matches the prefix of the defenseManagement_ screen keys, but the two
		/// families are separate keys.
		/// </summary>
		public const string TutorialDialogTeachingDefenseManagement010 = "tutorialDialog_teaching_defenseManagement_010";
		public const string TutorialDialogTeachingAntagonist020 = "tutorialDialog_teaching_antagonist_020";
		public const string TutorialDialogTeachingAntagonist010 = "tutorialDialog_teaching_antagonist_010";
		public const string SocialMessagesSubjectDefenseDefeat = "social_messages_subject_defense_defeat";
		public const string SocialMessagesSubjectBattleRewardVersus = "social_messages_subject_battleReward_versus";
		public const string SocialMessagesInfoBattleRewardVersus = "social_messages_info_battleReward_versus";
		public const string RankingPersonalRankingHeader = "ranking_personalRanking_header";
		/// <summary>
		/// Popover help keys follow popover_&lt;screen&gt;_help_&lt;leaf&gt;. Here the screen is
		/// buildingUpgrade and the leaf is costs or attributes.
		/// </summary>
		public const string PopoverBuildingUpgradeHelpCosts = "popover_buildingUpgrade_help_costs";
		public const string RankingPersonalRankingBracketLevelTop = "ranking_personalRanking_bracketLevelTop";
		public const string RankingBasicNoAlliance = "ranking_basic_noAlliance";
		public const string RankingBasicColumnRank = "ranking_basic_column_rank";
		public const string PopoverBuildingUpgradeHelpAttributes = "popover_buildingUpgrade_help_attributes";
		public const string RankingBasicColumnPlayerLevel = "ranking_basic_column_playerLevel";
		public const string RankingBasicColumnBraveryPoints = "ranking_basic_column_braveryPoints";
		public const string RankingBasicColumnAllianceName = "ranking_basic_column_allianceName";
		public const string RankingBasicBracketLevelTop = "ranking_basic_bracketLevelTop";
		public const string RankingBasicBracketLevelRange = "ranking_basic_bracketLevelRange";
		public const string RankingBasicBracketAll = "ranking_basic_bracketAll";
		/// <summary>
		/// The player name and loot quest keys follow the quest pair rule: each type has a _flavor
		/// key and a _description key.
		/// </summary>
		public const string QuestPlayerNameFlavor = "quest_playerName_flavor";
		public const string QuestPlayerNameDescription = "quest_playerName_description";
		public const string QuestLootPvpFlavor = "quest_lootPvp_flavor";
		public const string QuestLootPvpDescription = "quest_lootPvp_description";
		/// <summary>
		/// Building stat popovers use popover_buildingStat_info_ followed by one camel segment that
		/// names the stat, such as unitXpBoost, healthPoints, damage or the resource storage and
		/// production rates.
		/// </summary>
		public const string PopoverBuildingStatInfoUnitXpBoost = "popover_buildingStat_info_unitXpBoost";
		public const string QuestLootPvpDefendingFlavor = "quest_lootPvpDefending_flavor";
		public const string PopoverBuildingStatInfoHealthPoints = "popover_buildingStat_info_healthPoints";
		public const string QuestLootPvpDefendingDescription = "quest_lootPvpDefending_description";
		public const string PopoverBuildingStatInfoResourceStorage = "popover_buildingStat_info_resourceStorage";
		public const string PopoverBuildingStatInfoResourceProductionStorage = "popover_buildingStat_info_resourceProductionStorage";
		public const string QuestDialogSocialTitle = "quest_dialog_social_title";
		public const string PopoverBuildingStatInfoResourceProductionRate = "popover_buildingStat_info_resourceProductionRate";
		public const string PopoverBuildingStatInfoMaxUnitXp = "popover_buildingStat_info_maxUnitXp";
		public const string QuestCollectStarsPvpFlavor = "quest_collectStarsPvp_flavor";
		public const string QuestCollectStarsPvpDescription = "quest_collectStarsPvp_description";
		public const string QuestPaymentFlavor = "quest_payment_flavor";
		public const string QuestPaymentDescription = "quest_payment_description";
		public const string PopoverBuildingStatInfoMaxUnitLevel = "popover_buildingStat_info_maxUnitLevel";
		public const string PopoverBuildingStatInfoInitialSupportPoints = "popover_buildingStat_info_initialSupportPoints";
		public const string PopoverBuildingSelectHelpHeader = "popover_buildingSelect_help_header";
		/// <summary>
		/// The PvP retention chest keys include timer and timerNext. timerNext is one segment, so
		/// its identifier is PvpRetentionChestTimerNext.
		/// </summary>
		public const string PvpRetentionChestTimerNext = "pvp_retentionChest_timerNext";
		public const string PvpRetentionChestTimer = "pvp_retentionChest_timer";
		public const string PvpRetentionChestHeader = "pvp_retentionChest_header";
		public const string PvpRetentionChestDescription = "pvp_retentionChest_description";
		/// <summary>
		/// Matchmaking texts are spread over pvp_matchmaking_dialog_, lookingForEnemy_dialog_ and
		/// enemyFound_dialog_. Each has its own prefix and identifier stem.
		/// </summary>
		public const string PvpMatchmakingDialogHeader = "pvp_matchmaking_dialog_header";
		public const string PvpMatchmakingDialogFindEnemyButton = "pvp_matchmaking_dialog_findEnemy_button";
		public const string PopoverBuildingInfoHelpAttributes = "popover_buildingInfo_help_attributes";
		public const string PopoverBuildingConstructionHelpCosts = "popover_buildingConstruction_help_costs";
		public const string PopoverBuildingConstructionHelpAttributes = "popover_buildingConstruction_help_attributes";
		public const string PopoverArmyManagementInfoUnitHealthCurrent = "popover_armyManagement_info_unitHealthCurrent";
		public const string PopoverArmyManagementInfoNumberDamaged = "popover_armyManagement_info_numberDamaged";
		/// <summary>
		/// playerName_error_ and allianceName_error_ share the same six leaves: tooShort, tooLong,
		/// onlyNumbers, invalidCharacters, badWord and alreadyUsed. allianceDescription_error_ has
		/// only tooLong and badWord.
		/// </summary>
		public const string PlayerNameErrorTooShort = "playerName_error_tooShort";
		public const string PlayerNameErrorTooLong = "playerName_error_tooLong";
		public const string PlayerNameErrorOnlyNumbers = "playerName_error_onlyNumbers";
		public const string PlayerNameErrorInvalidCharacters = "playerName_error_invalidCharacters";
		public const string PlayerNameErrorBadWord = "playerName_error_badWord";
		/// <summary>
		/// Prime day keys use primeDay_ followed by either a reward_ segment, a generic_ segment or
		/// an h90Unit… segment. The segment h90Unit is used exactly as it stands.
		/// </summary>
		public const string PrimeDayRewardH90UnitDescription = "primeDay_reward_h90Unit_description";
		public const string PrimeDayRewardGenericHeader = "primeDay_reward_generic_header";
		public const string PrimeDayRewardGenericDescription = "primeDay_reward_generic_description";
		public const string PrimeDayH90UnitInfo = "primeDay_h90Unit_info";
		public const string PrimeDayGenericWorth = "primeDay_generic_worth";
		public const string PrimeDayGenericLimitSingle = "primeDay_generic_limitSingle";
		public const string PrimeDayGenericLimitMultiple = "primeDay_generic_limitMultiple";
		public const string PrimeDayGenericHeader = "primeDay_generic_header";
		public const string PrimeDayGenericDescription = "primeDay_generic_description";
		/// <summary>
		/// This popover help header key follows popover_&lt;screen&gt;_help_header, with unlockSlot
		/// as the screen.
		/// </summary>
		public const string PopoverUnlockSlotHelpHeader = "popover_unlockSlot_help_header";
		public const string TutorialDialogTeachingMatchmakingPart2010 = "tutorialDialog_teaching_matchmakingPart2_010";
		public const string PopoverSagaMapStageDialogHelpRewards = "popover_sagaMap_stageDialog_help_rewards";
		public const string PopoverSagaMapStageDialogHelpHeader = "popover_sagaMap_stageDialog_help_header";
		/// <summary>
		/// Star info popovers have Normal and Expert variants in one camel segment. The PvE
		/// retention chest progress keys use the same Normal and Expert endings.
		/// </summary>
		public const string PopoverSagaMapInfoStarsNormal = "popover_sagaMap_info_starsNormal";
		public const string PopoverSagaMapInfoStarsExpert = "popover_sagaMap_info_starsExpert";
		public const string PopoverMissionLogHelpHeader = "popover_missionLog_help_header";
		public const string PopoverMainUIInfoTitanium = "popover_mainUI_info_titanium";
		public const string PlayerNameErrorAlreadyUsed = "playerName_error_alreadyUsed";
		/// <summary>
		/// The player name dialog has header, text_info and textfield_info keys. The extra "field"
		/// turns textfield into a segment of its own, which yields …TextfieldInfo.
		/// </summary>
		public const string PlayerNameDialogTextfieldInfo = "playerName_dialog_textfield_info";
		public const string PopoverMainUIInfoSteel = "popover_mainUI_info_steel";
		public const string PopoverMainUIInfoPlayerLevelMax = "popover_mainUI_info_playerLevelMax";
		public const string PopoverMainUIInfoPlayerLevel = "popover_mainUI_info_playerLevel";
		public const string PlayerNameDialogTextInfo = "playerName_dialog_text_info";
		public const string PlayerNameDialogHeader = "playerName_dialog_header";
		public const string PopoverMainUIInfoFuel = "popover_mainUI_info_fuel";
		/// <summary>
		/// Combat UI popovers cover starsRating and starVictory, which differ only inside their
		/// last camel segment.
		/// </summary>
		public const string PopoverCombatUIInfoStarsRating = "popover_combatUI_info_starsRating";
		public const string PopoverCombatUIInfoStarVictory = "popover_combatUI_info_starVictory";
		public const string GenericAntagonistNameShort = "generic_antagonist_name_short";
		public const string AlertItemConsumableUnitXpSelectTarget = "alert_item_consumable_unitXp_SelectTarget";
		public const string AlertCombatNoPathToTarget = "alert_combat_noPathToTarget";
		/// <summary>
		/// Defense management confirmations come as _header and _text pairs for autoPlace,
		/// storeAll, save and exit. saveRequired has only a _text key.
		/// </summary>
		public const string DefenseManagementConfirmAutoPlaceHeader = "defenseManagement_confirm_autoPlace_header";
		public const string GenericAntagonistName = "generic_antagonist_name";
		public const string GenericAttributeNameUnitXp = "generic_attribute_name_unitXp";
		public const string GenericAttributeNamePlayerXp = "generic_attribute_name_playerXp";
		public const string GenericAttributeNameHealthPoints = "generic_attribute_name_healthPoints";
		public const string GenericAttributeNameDamage = "generic_attribute_name_damage";
		/// <summary>
		/// Enemy-found dialog keys include buttons, maxRewards, header, enemyName, enemyData,
		/// damagedUnits and three bracket variants, all under enemyFound_dialog_.
		/// </summary>
		public const string EnemyFoundDialogStartBattleButton = "enemyFound_dialog_startBattle_button";
		public const string EnemyFoundDialogNewEnemyButton = "enemyFound_dialog_newEnemy_button";
		public const string EnemyFoundDialogMaxRewards = "enemyFound_dialog_maxRewards";
		public const string LookingForEnemyDialogEstimatedTime = "lookingForEnemy_dialog_estimatedTime";
		public const string LookingForEnemyDialogDescription = "lookingForEnemy_dialog_description";
		/// <summary>
		/// The level-up unit dialog has level, levelCap and levelCapInfo. levelCapInfo is one
		/// segment, so its identifier is LevelUpUnitDialogLevelCapInfo.
		/// </summary>
		public const string LevelUpUnitDialogLevelCapInfo = "levelUp_unit_dialog_levelCapInfo";
		/// <summary>
		/// Placement alerts branch under alert_placement_ into limitReached and
		/// invalidDefensePosition.
		/// </summary>
		public const string AlertPlacementLimitReached = "alert_placement_limitReached";
		public const string LevelUpUnitDialogLevelCap = "levelUp_unit_dialog_levelCap";
		public const string EnemyFoundDialogHeader = "enemyFound_dialog_header";
		public const string EnemyFoundDialogEnemyName = "enemyFound_dialog_enemyName";
		public const string LevelUpUnitDialogLevel = "levelUp_unit_dialog_level";
		public const string EnemyFoundDialogEnemyData = "enemyFound_dialog_enemyData";
		public const string AlertPlacementInvalidDefensePosition = "alert_placement_invalidDefensePosition";
		public const string EnemyFoundDialogBracketLevelTop = "enemyFound_dialog_bracketLevelTop";
		public const string EnemyFoundDialogBracketLevelRange = "enemyFound_dialog_bracketLevelRange";
		public const string EnemyFoundDialogBracketAll = "enemyFound_dialog_bracketAll";
		/// <summary>
		/// Defense management navigation buttons and interaction buttons end in _button. Their
		/// identifiers end in Button.
		/// </summary>
		public const string DefenseManagementNavigationSaveButton = "defenseManagement_navigation_save_button";
		public const string DefenseManagementNavigationLayoutButton = "defenseManagement_navigation_layout_button";
		public const string DefenseManagementNavigationExitButton = "defenseManagement_navigation_exit_button";
		public const string DefenseManagementInteractionStoreAllButton = "defenseManagement_interaction_storeAll_button";
		public const string DefenseManagementInteractionRangeToggleButton = "defenseManagement_interaction_rangeToggle_button";
		public const string GenericInformationNew = "generic_information_new";
		public const string DefenseManagementInfoRequirementsTitle = "defenseManagement_info_requirements_title";
		public const string DefenseManagementConfirmStoreAllHeader = "defenseManagement_confirm_storeAll_header";
		public const string DefenseManagementConfirmSaveText = "defenseManagement_confirm_save_text";
		public const string DefenseManagementConfirmStoreAllText = "defenseManagement_confirm_storeAll_text";
		public const string DefenseManagementConfirmSaveHeader = "defenseManagement_confirm_save_header";
		public const string DefenseManagementConfirmSaveRequiredText = "defenseManagement_confirm_saveRequired_text";
		/// <summary>
		/// The layout-saved alert uses a two-level path, alert_saving_layoutSaved, and so maps to
		/// AlertSavingLayoutSaved.
		/// </summary>
		public const string AlertSavingLayoutSaved = "alert_saving_layoutSaved";
		public const string DefenseManagementConfirmExitText = "defenseManagement_confirm_exit_text";
		public const string DefenseManagementConfirmExitHeader = "defenseManagement_confirm_exit_header";
		public const string DefenseManagementConfirmAutoPlaceText = "defenseManagement_confirm_autoPlace_text";
		/// <summary>
		/// These consumable alerts end in segments with a capital first letter, such as
		/// TargetMaxLevel and Assigned. The identifier looks the same whether the segment started
		/// in upper or lower case.
		/// </summary>
		public const string AlertItemConsumableUnitXpTargetMaxLevel = "alert_item_consumable_unitXp_TargetMaxLevel";
		public const string AlertItemConsumableUnitXpAssigned = "alert_item_consumable_unitXp_Assigned";
		/// <summary>
		/// Feature title keys share generic_feature_ with the leaves title, ranking, alliance,
		/// inventory and googlePlay.
		/// </summary>
		public const string GenericFeatureTitle = "generic_feature_title";
		public const string GenericFeatureRanking = "generic_feature_ranking";
		/// <summary>
		/// The PVP building keys append "PVP" to the building segment instead of adding a new
		/// segment. Each of the twelve PVP buildings here has a name key and a description key, and
		/// a non-PVP counterpart also exists for each.
		/// </summary>
		public const string BuildingDescriptionSniperComboTowerPVP = "building_description_sniperComboTowerPVP";
		public const string BuildingDescriptionHeavyTankTowerPVP = "building_description_heavyTankTowerPVP";
		public const string BuildingNameHeavyTankTowerPVP = "building_name_heavyTankTowerPVP";
		public const string BuildingDescriptionTankBarrierPVP = "building_description_tankBarrierPVP";
		public const string BuildingDescriptionMinePVP = "building_description_minePVP";
		public const string BuildingDescriptionComboTowerPVP = "building_description_comboTowerPVP";
		public const string BuildingDescriptionStealthLandTowerPVP = "building_description_stealthLandTowerPVP";
		public const string BuildingDescriptionStandardAirTowerPVP = "building_description_standardAirTowerPVP";
		public const string BuildingDescriptionHeavyLandTowerPVP = "building_description_heavyLandTowerPVP";
		public const string BuildingDescriptionStandardLandTowerPVP = "building_description_standardLandTowerPVP";
		public const string BuildingNameHeavyAirTowerPVP = "building_name_heavyAirTowerPVP";
		public const string BuildingNameTankBarrierPVP = "building_name_tankBarrierPVP";
		public const string BuildingNameMinePVP = "building_name_minePVP";
		public const string BuildingNameComboTowerPVP = "building_name_comboTowerPVP";
		public const string BuildingNameStealthLandTowerPVP = "building_name_stealthLandTowerPVP";
		public const string BuildingNameStandardAirTowerPVP = "building_name_standardAirTowerPVP";
		public const string BuildingNameHeavyLandTowerPVP = "building_name_heavyLandTowerPVP";
		public const string BuildingNameStandardLandTowerPVP = "building_name_standardLandTowerPVP";
		/// <summary>
		/// Main UI info popovers cover gold, titanium, steel, fuel, playerLevel and playerLevelMax
		/// under popover_mainUI_info_.
		/// </summary>
		public const string PopoverMainUIInfoGold = "popover_mainUI_info_gold";
		/// <summary>
		/// Time and overview popovers sit under popover_general_info_,
		/// popover_buildingUpgrade_info_, popover_buildingConstruction_info_ and
		/// popover_victoryDialog_help_.
		/// </summary>
		public const string PopoverGeneralInfoTimeRemaining = "popover_general_info_timeRemaining";
		public const string PopoverBuildingUpgradeInfoTime = "popover_buildingUpgrade_info_time";
		public const string PopoverVictoryDialogHelpUnitOverview = "popover_victoryDialog_help_unitOverview";
		public const string PopoverBuildingStatInfoDamage = "popover_buildingStat_info_damage";
		public const string PopoverBuildingConstructionInfoTime = "popover_buildingConstruction_info_time";
		public const string GenericResourceUnitxp = "generic_resource_unitxp";
		public const string GenericResourcePlayerxp = "generic_resource_playerxp";
		/// <summary>
		/// The stored amount key for defense storage is the only key under
		/// defenseManagement_storage_.
		/// </summary>
		public const string DefenseManagementStorageStoredAmount = "defenseManagement_storage_storedAmount";
		public const string BuildingContextMenuRotate = "building_contextMenu_rotate";
		public const string UseConsumableUnitXpSelectUnit = "use_consumable_unitXp_selectUnit";
		public const string UseConsumableUnitXpLaterButton = "use_consumable_unitXp_later_button";
		public const string UseConsumableUnitXpInfo = "use_consumable_unitXp_info";
		public const string UseConsumableUnitXpHeader = "use_consumable_unitXp_header";
		/// <summary>
		/// alert_info_ and alert_notification_ keys form separate branches from alert_warning_
		/// keys, even though all three groups start with alert_.
		/// </summary>
		public const string AlertInfoRewardsCollected = "alert_info_rewardsCollected";
		public const string UseConsumableUnitXpAssignButton = "use_consumable_unitXp_assign_button";
		public const string RetreatDialogGenericText = "retreat_dialog_generic_text";
		/// <summary>
		/// The PvE retention chest has a header key and three description variants. The variants
		/// differ only in the last segment: progressNormal, progressExpert and collectable.
		/// </summary>
		public const string PveRetentionChestHeader = "pve_retentionChest_header";
		public const string PveRetentionChestDescriptionProgressNormal = "pve_retentionChest_description_progressNormal";
		public const string PveRetentionChestDescriptionProgressExpert = "pve_retentionChest_description_progressExpert";
		public const string PveRetentionChestDescriptionCollectable = "pve_retentionChest_description_collectable";
		/// <summary>
		/// Private offer keys use two single camel segments, onlyForYou and onlyForName.
		/// </summary>
		public const string PrivateOfferOnlyForYou = "privateOffer_onlyForYou";
		public const string PrivateOfferOnlyForName = "privateOffer_onlyForName";
		public const string PrimeDayH90UnitForFreeInfo = "primeDay_h90UnitForFree_info";
		public const string PrimeDayGenericWorthFallback = "primeDay_generic_worthFallback";
		public const string GenericDefaultPlayerName = "generic_default_playerName";
		public const string GenericContainerTitleRequirements = "generic_container_title_requirements";
		public const string AlertWarningRequirementsMissing = "alert_warning_requirementsMissing";
		public const string AlertNotificationIntelCollected = "alert_notification_intelCollected";
		/// <summary>
		/// Keys such as primeDay_nonPu_description and primeDay_h90Unit_badge are used exactly as
		/// they stand.
		/// </summary>
		public const string PrimeDayNonPuDescription = "primeDay_nonPu_description";
		public const string PrimeDayH90UnitBadge = "primeDay_h90Unit_badge";
		public const string RatedDialogDescription = "rated_dialog_description";
		public const string RateMeDialogDescription = "rateMe_dialog_description";
		public const string RateMeDialogTitle = "rateMe_dialog_title";
		public const string QuestDefenseLevelDescription = "quest_defenseLevel_description";
		/// <summary>
		/// This alert uses snake-case segments after alert_, so each word becomes a separate
		/// identifier segment: AlertNoUpgradeableDefense.
		/// </summary>
		public const string AlertNoUpgradeableDefense = "alert_no_upgradeable_defense";
		public const string QuestDefenseLevelFlavor = "quest_defenseLevel_flavor";
		public const string TutorialDialogTeachingAntiAir130 = "tutorialDialog_teaching_antiAir_130";
		public const string TutorialDialogTeachingAntiAir110 = "tutorialDialog_teaching_antiAir_110";
		public const string TutorialDialogTeachingAntiAir170 = "tutorialDialog_teaching_antiAir_170";
		public const string TutorialDialogTeachingAntiAir160 = "tutorialDialog_teaching_antiAir_160";
		public const string TutorialDialogTeachingAntiAir120 = "tutorialDialog_teaching_antiAir_120";
		/// <summary>
		/// The safe-resource attribute names cover steel, fuel and titanium. Their popover
		/// counterparts sit under popover_buildingStat_info_safe….
		/// </summary>
		public const string GenericAttributeNameSafeSteel = "generic_attribute_name_safeSteel";
		public const string GenericAttributeNameSafeFuel = "generic_attribute_name_safeFuel";
		public const string GenericAttributeNameSafeTitanium = "generic_attribute_name_safeTitanium";
		public const string RankingBasicNoRank = "ranking_basic_noRank";
		public const string GenericAttributeNameMaxUnitLevel = "generic_attribute_name_maxUnitLevel";
		/// <summary>
		/// Spend and collect objectives per resource differ only in the camel segment. For example,
		/// spendFuel and collectFuel map to …ObjectiveSpendFuel and …ObjectiveCollectFuel.
		/// </summary>
		public const string EventPointEventObjectiveSpendSteel = "event_pointEvent_objective_spendSteel";
		public const string EventPointEventObjectiveSpendFuel = "event_pointEvent_objective_spendFuel";
		public const string EventPointEventObjectiveCollectTitanium = "event_pointEvent_objective_collectTitanium";
		/// <summary>
		/// Each local notification topic here has a _title, a _content and a _banner key. The
		/// topics are unitRepair, retentionChestPvp, resourceProduction, defenseConstruction and
		/// buildingConstruction, plus the retention days.
		/// </summary>
		public const string LocalNotificationUnitRepairTitle = "localNotification_unitRepair_title";
		public const string TutorialDialogTeachingHeavyTank140 = "tutorialDialog_teaching_heavyTank_140";
		public const string TutorialDialogTeachingHeavyTank130 = "tutorialDialog_teaching_heavyTank_130";
		public const string EventPointEventObjectiveCollectSteel = "event_pointEvent_objective_collectSteel";
		public const string LocalNotificationUnitRepairContent = "localNotification_unitRepair_content";
		public const string EventPointEventObjectiveCollectFuel = "event_pointEvent_objective_collectFuel";
		public const string EventPointEventObjectiveCollectBraveryPoints = "event_pointEvent_objective_collectBraveryPoints";
		/// <summary>
		/// Point-event dialog keys cover title, reward_threshold and reward_rank. These are
		/// separate from the event_pointEvent_reward_ keys, which omit the dialog_ segment.
		/// </summary>
		public const string EventPointEventDialogTitle = "event_pointEvent_dialog_title";
		public const string EventPointEventDialogRewardThreshold = "event_pointEvent_dialog_reward_threshold";
		public const string LocalNotificationUnitRepairBanner = "localNotification_unitRepair_banner";
		public const string EventPointEventDialogRewardRank = "event_pointEvent_dialog_reward_rank";
		public const string LocalNotificationRetentionChestPvpTitle = "localNotification_retentionChestPvp_title";
		public const string LocalNotificationRetentionChestPvpContent = "localNotification_retentionChestPvp_content";
		/// <summary>
		/// Weekly and daily variants appear here as separate last segments (description_weekly). In
		/// the reward keys they are glued into a camel segment (thresholdWeekly), so the two
		/// families cannot share a pattern.
		/// </summary>
		public const string EventPointEventDialogDescriptionWeekly = "event_pointEvent_dialog_description_weekly";
		public const string EventPointEventDialogDescriptionDaily = "event_pointEvent_dialog_description_daily";
		public const string EventGenericTimeframeWeekly = "event_generic_timeframe_weekly";
		public const string EventGenericTimeframeDaily = "event_generic_timeframe_daily";
		public const string LocalNotificationRetentionChestPvpBanner = "localNotification_retentionChestPvp_banner";
		public const string LocalNotificationResourceProductionTitle = "localNotification_resourceProduction_title";
		public const string LocalNotificationResourceProductionContent = "localNotification_resourceProduction_content";
		public const string LocalNotificationResourceProductionBanner = "localNotification_resourceProduction_banner";
		public const string LocalNotificationDefenseConstructionTitle = "localNotification_defenseConstruction_title";
		public const string LocalNotificationDefenseConstructionContent = "localNotification_defenseConstruction_content";
		public const string LocalNotificationDefenseConstructionBanner = "localNotification_defenseConstruction_banner";
		public const string LocalNotificationBuildingConstructionTitle = "localNotification_buildingConstruction_title";
		public const string LocalNotificationBuildingConstructionContent = "localNotification_buildingConstruction_content";
		public const string LocalNotificationBuildingConstructionBanner = "localNotification_buildingConstruction_banner";
		/// <summary>
		/// The generic event ranking keys cover personalRank, rankOne and topRanks under
		/// event_generic_ranking_.
		/// </summary>
		public const string EventGenericRankingPersonalRank = "event_generic_ranking_personalRank";
		public const string EventPointEventObjectiveSpendTitanium = "event_pointEvent_objective_spendTitanium";
		public const string EventGenericObjectiveTitle = "event_generic_objective_title";
		public const string TutorialDialogTeachingHeavyTank120 = "tutorialDialog_teaching_heavyTank_120";
		public const string EventGenericEventsTitle = "event_generic_events_title";
		public const string TutorialDialogTeachingHeavyTank160 = "tutorialDialog_teaching_heavyTank_160";
		public const string TutorialDialogTeachingHeavyTank170 = "tutorialDialog_teaching_heavyTank_170";
		/// <summary>
		/// Resource production rate and storage capacity popovers exist for fuel, steel and
		/// titanium. Internal capacities use an "internal" prefix inside the camel segment.
		/// </summary>
		public const string PopoverBuildingStatInfoFuelProductionRate = "popover_buildingStat_info_fuelProductionRate";
		public const string PopoverBuildingStatInfoTitaniumStorageCapacity = "popover_buildingStat_info_titaniumStorageCapacity";
		public const string PopoverBuildingStatInfoSteelStorageCapacity = "popover_buildingStat_info_steelStorageCapacity";
		public const string PopoverBuildingStatInfoFuelStorageCapacity = "popover_buildingStat_info_fuelStorageCapacity";
		public const string PopoverBuildingStatInfoInternalTitaniumStorageCapacity = "popover_buildingStat_info_internalTitaniumStorageCapacity";
		public const string PopoverBuildingStatInfoInternalSteelStorageCapacity = "popover_buildingStat_info_internalSteelStorageCapacity";
		public const string PopoverBuildingStatInfoInternalFuelStorageCapacity = "popover_buildingStat_info_internalFuelStorageCapacity";
		public const string PopoverBuildingStatInfoTitaniumProductionRate = "popover_buildingStat_info_titaniumProductionRate";
		public const string PopoverBuildingStatInfoSteelProductionRate = "popover_buildingStat_info_steelProductionRate";
		/// <summary>
		/// Might points appear both as a resource name here and inside the objective segment
		/// collectMightPointsDaily.
		/// </summary>
		public const string GenericResourceMightPoints = "generic_resource_mightPoints";
		public const string LoadingTip8 = "loadingTip_8";
		public const string LoadingTip7 = "loadingTip_7";
		public const string LoadingTip6 = "loadingTip_6";
		public const string LoadingTip5 = "loadingTip_5";
		public const string LoadingTip4 = "loadingTip_4";
		public const string LoadingTip3 = "loadingTip_3";
		public const string LoadingTip2 = "loadingTip_2";
		public const string LoadingTip10 = "loadingTip_10";
		public const string LoadingTip1 = "loadingTip_1";
		/// <summary>
		/// These bare collect and spend objectives have no resource inside the segment. They differ
		/// from their resource-specific siblings only by the missing resource name.
		/// </summary>
		public const string EventPointEventObjectiveCollect = "event_pointEvent_objective_collect";
		public const string EventPointEventObjectiveSpend = "event_pointEvent_objective_spend";
		public const string EventGenericRankingRankOne = "event_generic_ranking_rankOne";
		public const string GenericInformationComingSoon = "generic_information_comingSoon";
		public const string PopoverBuildingStatInfoSafeFuel = "popover_buildingStat_info_safeFuel";
		public const string PopoverBuildingStatInfoUnitXpGainRate = "popover_buildingStat_info_unitXpGainRate";
		public const string PopoverBuildingStatInfoSafeTitanium = "popover_buildingStat_info_safeTitanium";
		public const string PopoverBuildingStatInfoSafeSteel = "popover_buildingStat_info_safeSteel";
		/// <summary>
		/// The reward threshold and rank-based keys declared here have weekly and alliance variants
		/// further down, formed by gluing the variant to the segment, as in thresholdWeekly and
		/// rankBasedAlliance.
		/// </summary>
		public const string EventPointEventRewardThreshold = "event_pointEvent_reward_threshold";
		public const string EventPointEventRewardRankBased = "event_pointEvent_reward_rankBased";
		public const string EventGenericRankingTopRanks = "event_generic_ranking_topRanks";
		/// <summary>
		/// This block of loading tips runs from 31 down to 11, with 14 placed first. Together with
		/// the earlier block, it covers every number from 1 to 31.
		/// </summary>
		public const string LoadingTip14 = "loadingTip_14";
		public const string LoadingTip31 = "loadingTip_31";
		public const string LoadingTip30 = "loadingTip_30";
		public const string LoadingTip29 = "loadingTip_29";
		public const string LoadingTip28 = "loadingTip_28";
		public const string LoadingTip27 = "loadingTip_27";
		public const string LoadingTip26 = "loadingTip_26";
		public const string LoadingTip25 = "loadingTip_25";
		public const string LoadingTip24 = "loadingTip_24";
		public const string LoadingTip23 = "loadingTip_23";
		public const string LoadingTip22 = "loadingTip_22";
		public const string LoadingTip21 = "loadingTip_21";
		public const string LoadingTip20 = "loadingTip_20";
		public const string LoadingTip19 = "loadingTip_19";
		public const string LoadingTip18 = "loadingTip_18";
		public const string LoadingTip17 = "loadingTip_17";
		public const string LoadingTip16 = "loadingTip_16";
		public const string LoadingTip15 = "loadingTip_15";
		public const string LoadingTip13 = "loadingTip_13";
		public const string LoadingTip12 = "loadingTip_12";
		public const string LoadingTip11 = "loadingTip_11";
		/// <summary>
		/// Tutorial steps 021, 012 and 011 break the multiple-of-ten pattern but use the same
		/// padded three-digit suffix.
		/// </summary>
		public const string TutorialDialogTutorial021 = "tutorialDialog_tutorial_021";
		public const string TutorialDialogTutorial012 = "tutorialDialog_tutorial_012";
		public const string TutorialDialogTutorial011 = "tutorialDialog_tutorial_011";
		public const string QuestJoinAllianceFlavor = "quest_joinAlliance_flavor";
		public const string QuestJoinAllianceDescription = "quest_joinAlliance_description";
		/// <summary>
		/// The retention notifications run from day7 down to day1, each with title, content and
		/// banner. The day number is glued to "day" in its own segment, so "retention_day7_title"
		/// maps to LocalNotificationRetentionDay7Title.
		/// </summary>
		public const string LocalNotificationRetentionDay7Title = "localNotification_retention_day7_title";
		public const string LocalNotificationRetentionDay7Content = "localNotification_retention_day7_content";
		public const string LocalNotificationRetentionDay7Banner = "localNotification_retention_day7_banner";
		public const string LocalNotificationRetentionDay6Title = "localNotification_retention_day6_title";
		public const string LocalNotificationRetentionDay6Content = "localNotification_retention_day6_content";
		public const string LocalNotificationRetentionDay6Banner = "localNotification_retention_day6_banner";
		public const string LocalNotificationRetentionDay5Title = "localNotification_retention_day5_title";
		public const string LocalNotificationRetentionDay5Content = "localNotification_retention_day5_content";
		public const string LocalNotificationRetentionDay5Banner = "localNotification_retention_day5_banner";
		public const string LocalNotificationRetentionDay4Title = "localNotification_retention_day4_title";
		public const string LocalNotificationRetentionDay4Content = "localNotification_retention_day4_content";
		public const string LocalNotificationRetentionDay4Banner = "localNotification_retention_day4_banner";
		public const string LocalNotificationRetentionDay3Title = "localNotification_retention_day3_title";
		public const string LocalNotificationRetentionDay3Content = "localNotification_retention_day3_content";
		public const string LocalNotificationRetentionDay3Banner = "localNotification_retention_day3_banner";
		public const string LocalNotificationRetentionDay2Title = "localNotification_retention_day2_title";
		public const string LocalNotificationRetentionDay2Content = "localNotification_retention_day2_content";
		public const string LocalNotificationRetentionDay2Banner = "localNotification_retention_day2_banner";
		public const string LocalNotificationRetentionDay1Title = "localNotification_retention_day1_title";
		public const string LocalNotificationRetentionDay1Content = "localNotification_retention_day1_content";
		public const string LocalNotificationRetentionDay1Banner = "localNotification_retention_day1_banner";
		public const string GenericPlayerlevelInfo = "generic_playerlevel_info";
		public const string GenericFeatureAlliance = "generic_feature_alliance";
		public const string GenericButtonSave = "generic_button_save";
		public const string GenericButtonEdit = "generic_button_edit";
		/// <summary>
		/// The two navigation buttons of the battle detail dialog differ only in the camel segment,
		/// toSagaMap or toPlayerBase.
		/// </summary>
		public const string BattleDetailDialogToSagaMapButton = "battleDetail_dialog_toSagaMap_button";
		public const string BattleDetailDialogToPlayerBaseButton = "battleDetail_dialog_toPlayerBase_button";
		/// <summary>
		/// The alliance search screen keys sit under alliance_lookingForAlliance_, with description
		/// and estimatedTime.
		/// </summary>
		public const string AllianceLookingForAllianceDescription = "alliance_lookingForAlliance_description";
		public const string AllianceLandingPageAnnouncementTitle = "alliance_landingPage_announcement_title";
		public const string AllianceLandingPageAnnouncementPlaceholder = "alliance_landingPage_announcement_placeholder";
		/// <summary>
		/// Join and found tabs use alliance_joinFound_tab_. The join and found screens add a join_
		/// or found_ segment before their leaves.
		/// </summary>
		public const string AllianceJoinFoundTabJoin = "alliance_joinFound_tab_join";
		public const string AllianceJoinFoundTabFound = "alliance_joinFound_tab_found";
		public const string AllianceJoinFoundJoinConfirmationTitle = "alliance_joinFound_join_confirmation_title";
		public const string AllianceJoinFoundJoinConfirmationNoDescription = "alliance_joinFound_join_confirmation_noDescription";
		public const string AllianceJoinFoundJoinConfirmationJoinButton = "alliance_joinFound_join_confirmation_join_button";
		public const string AllianceJoinFoundFoundTitle = "alliance_joinFound_found_title";
		public const string AllianceJoinFoundFoundNameTextfieldInfo = "alliance_joinFound_found_name_textfield_info";
		public const string AllianceJoinFoundFoundName = "alliance_joinFound_found_name";
		public const string AllianceJoinFoundFoundInfo = "alliance_joinFound_found_info";
		public const string AllianceJoinFoundFoundDescriptionTextfieldInfo = "alliance_joinFound_found_description_textfield_info";
		public const string AllianceJoinFoundFoundDescription = "alliance_joinFound_found_description";
		public const string AllianceJoinFoundFoundButton = "alliance_joinFound_found_button";
		/// <summary>
		/// Member list actions (promote, kick, demote, leave, search) share
		/// alliance_feature_membersList_member_.
		/// </summary>
		public const string AllianceFeatureMembersListTitle = "alliance_feature_membersList_title";
		public const string AllianceFeatureMembersListMemberPromote = "alliance_feature_membersList_member_promote";
		public const string AllianceFeatureMembersListMemberKick = "alliance_feature_membersList_member_kick";
		public const string AllianceFeatureMembersListMemberDemote = "alliance_feature_membersList_member_demote";
		public const string AllianceFeatureManagementTitle = "alliance_feature_management_title";
		public const string AllianceFeatureManagementLeaveAllianceButton = "alliance_feature_management_leaveAlliance_button";
		/// <summary>
		/// Chat system message keys share alliance_feature_chat_systemMessage_ and differ only in
		/// the event word: left, promoted, kicked, joined and demoted.
		/// </summary>
		public const string AllianceFeatureChatTitle = "alliance_feature_chat_title";
		public const string AllianceFeatureChatTextfieldInfo = "alliance_feature_chat_textfield_info";
		public const string AllianceFeatureChatSystemMessagePromoted = "alliance_feature_chat_systemMessage_promoted";
		public const string AllianceFeatureChatSystemMessageKicked = "alliance_feature_chat_systemMessage_kicked";
		public const string AllianceFeatureChatSystemMessageJoined = "alliance_feature_chat_systemMessage_joined";
		public const string AllianceFeatureChatSystemMessageDemoted = "alliance_feature_chat_systemMessage_demoted";
		/// <summary>
		/// Alliance confirmations come as _title and _content pairs for promote, leave, kick and
		/// demote. Promote and leave also have extra keys that add one more segment before the role
		/// or case.
		/// </summary>
		public const string AllianceConfirmationPromoteTitle = "alliance_confirmation_promote_title";
		public const string AllianceConfirmationPromoteContent = "alliance_confirmation_promote_content";
		public const string AllianceConfirmationPromoteAdditionOfficer = "alliance_confirmation_promote_addition_officer";
		public const string AllianceConfirmationPromoteAdditionLeader = "alliance_confirmation_promote_addition_leader";
		public const string AllianceConfirmationLeaveTitle = "alliance_confirmation_leave_title";
		public const string AllianceConfirmationLeaveContent = "alliance_confirmation_leave_content";
		public const string AllianceConfirmationLeaveAddtionLeader = "alliance_confirmation_leave_addtion_leader";
		public const string AllianceConfirmationLeaveAddtionLastMember = "alliance_confirmation_leave_addtion_lastMember";
		public const string AllianceConfirmationKickTitle = "alliance_confirmation_kick_title";
		public const string AllianceConfirmationKickContent = "alliance_confirmation_kick_content";
		public const string AllianceConfirmationDemoteTitle = "alliance_confirmation_demote_title";
		public const string AllianceConfirmationDemoteContent = "alliance_confirmation_demote_content";
		/// <summary>
		/// Alliance statistics keys cover totalBravery, members and averageBravery under
		/// alliance_basic_stat_.
		/// </summary>
		public const string AllianceBasicStatTotalBravery = "alliance_basic_stat_totalBravery";
		public const string AllianceBasicStatMembers = "alliance_basic_stat_members";
		public const string AllianceBasicStatAverageBravery = "alliance_basic_stat_averageBravery";
		/// <summary>
		/// Member rank keys use an underscore and a bare digit, memberRank_1 to memberRank_3, which
		/// map to AllianceBasicMemberRank1 to …Rank3.
		/// </summary>
		public const string AllianceBasicMemberRank3 = "alliance_basic_memberRank_3";
		public const string AllianceBasicMemberRank2 = "alliance_basic_memberRank_2";
		public const string AllianceBasicMemberRank1 = "alliance_basic_memberRank_1";
		public const string AllianceBasicMemberLimit = "alliance_basic_memberLimit";
		/// <summary>
		/// This error key starts with allianceError_ rather than alliance_, so searches by the
		/// alliance_ prefix miss it.
		/// </summary>
		public const string AllianceErrorJoinAllianceFull = "allianceError_join_allianceFull";
		public const string AllianceDescriptionErrorTooLong = "allianceDescription_error_tooLong";
		public const string AllianceDescriptionErrorBadWord = "allianceDescription_error_badWord";
		public const string AlertAllianceRankTooLow = "alert_alliance_rankTooLow";
		public const string AlertAllianceLeftSuccess = "alert_alliance_leftSuccess";
		public const string AlertAllianceJoinedSuccess = "alert_alliance_joinedSuccess";
		public const string GenericLevelInfo = "generic_level_info";
		public const string AllianceNameErrorAlreadyUsed = "allianceName_error_alreadyUsed";
		public const string AllianceLookingForAllianceEstimatedTime = "alliance_lookingForAlliance_estimatedTime";
		public const string TutorialDialogTeachingAntagonist021 = "tutorialDialog_teaching_antagonist_021";
		/// <summary>
		/// Member list sort categories share alliance_feature_membersList_category_ and cover
		/// braveryPoints, playerLevel, playerName and rank.
		/// </summary>
		public const string AllianceFeatureMembersListCategoryBraveryPoints = "alliance_feature_membersList_category_braveryPoints";
		public const string AllianceFeatureMembersListCategoryPlayerLevel = "alliance_feature_membersList_category_playerLevel";
		public const string AllianceFeatureMembersListCategoryPlayerName = "alliance_feature_membersList_category_playerName";
		public const string AllianceFeatureMembersListCategoryRank = "alliance_feature_membersList_category_rank";
		public const string AllianceNameErrorTooLong = "allianceName_error_tooLong";
		public const string AllianceNameErrorTooShort = "allianceName_error_tooShort";
		public const string AllianceNameErrorOnlyNumbers = "allianceName_error_onlyNumbers";
		public const string AllianceNameErrorInvalidCharacters = "allianceName_error_invalidCharacters";
		public const string AllianceNameErrorBadWord = "allianceName_error_badWord";
		public const string AllianceBasicCharactersLeft = "alliance_basic_charactersLeft";
		/// <summary>
		/// This minute key carries a "Less" suffix inside the segment, so its identifier is
		/// GenericTimeStampMinuteLess. It is separate from the minute and minutes forms.
		/// </summary>
		public const string GenericTimeStampMinuteLess = "generic_timeStamp_minuteLess";
		public const string AlertMatchmakingTimeout = "alert_matchmaking_timeout";
		/// <summary>
		/// Offline status keys carry an underscore digit from 1 to 4, and online has none. The
		/// identifiers are AllianceFeatureMembersListOffline1 to …Offline4 and …Online.
		/// </summary>
		public const string AllianceFeatureMembersListOffline1 = "alliance_feature_membersList_offline_1";
		public const string AllianceFeatureMembersListOnline = "alliance_feature_membersList_online";
		public const string AllianceFeatureMembersListOffline4 = "alliance_feature_membersList_offline_4";
		public const string AllianceFeatureMembersListOffline3 = "alliance_feature_membersList_offline_3";
		public const string AllianceFeatureMembersListOffline2 = "alliance_feature_membersList_offline_2";
		public const string GenericButtonDelete = "generic_button_delete";
		public const string GenericButtonBuy = "generic_button_buy";
		/// <summary>
		/// The gain-rate attribute names (steel, fuel, playerXp, pvpPoints) use the same camel
		/// segments as their popover_attribute_info_ counterparts.
		/// </summary>
		public const string GenericAttributeNameSteelGainRate = "generic_attribute_name_steelGainRate";
		public const string GenericAttributeNameFuelGainRate = "generic_attribute_name_fuelGainRate";
		public const string GenericAttributeNameArmor = "generic_attribute_name_armor";
		public const string UnitInformationDialogTitle = "unitInformation_dialog_title";
		public const string ShopDialogTitle = "shop_dialog_title";
		/// <summary>
		/// The weekly and alliance variants are glued to the reward segment here. For example,
		/// "event_pointEvent_reward_thresholdWeekly" maps to EventPointEventRewardThresholdWeekly.
		/// </summary>
		public const string EventPointEventRewardThresholdWeekly = "event_pointEvent_reward_thresholdWeekly";
		public const string EventPointEventRewardThresholdAlliance = "event_pointEvent_reward_thresholdAlliance";
		public const string EventPointEventRewardRankBasedWeekly = "event_pointEvent_reward_rankBasedWeekly";
		public const string EventPointEventRewardRankBasedAlliance = "event_pointEvent_reward_rankBasedAlliance";
		/// <summary>
		/// Booster equip keys share equipBoosters_ and cover selectBooster, noneAvailable, dialog
		/// title and available container title.
		/// </summary>
		public const string EquipBoostersSelectBoosterInfo = "equipBoosters_selectBooster_info";
		public const string EquipBoostersNoneAvailableInfo = "equipBoosters_noneAvailable_info";
		public const string EquipBoostersDialogTitle = "equipBoosters_dialog_title";
		public const string EquipBoostersAvailableContainerTitle = "equipBoosters_available_container_title";
		/// <summary>
		/// Consumable interaction buttons (use, unequip, equip, delete) share
		/// consumables_interaction_ and end in _button.
		/// </summary>
		public const string ConsumablesInteractionUseButton = "consumables_interaction_use_button";
		public const string ConsumablesInteractionUnequipButton = "consumables_interaction_unequip_button";
		public const string ShopDialogTabItems = "shop_dialog_tab_items";
		public const string ShopDialogTabGold = "shop_dialog_tab_gold";
		public const string ShopDialogItemsCategoryUnitCombat = "shop_dialog_items_category_unitCombat";
		public const string ShopDialogItemsCategoryUnitBooster = "shop_dialog_items_category_unitBooster";
		public const string ConsumablesInteractionEquipButton = "consumables_interaction_equip_button";
		public const string ConsumablesInteractionDeleteButton = "consumables_interaction_delete_button";
		public const string ShopDialogItemsCategoryDefenseCombat = "shop_dialog_items_category_defenseCombat";
		public const string ShopDialogItemsCategoryDefenseBooster = "shop_dialog_items_category_defenseBooster";
		/// <summary>
		/// Unit information help popovers cover booster and attributes under
		/// popover_unitInformation_help_.
		/// </summary>
		public const string PopoverUnitInformationHelpBooster = "popover_unitInformation_help_booster";
		public const string PopoverUnitInformationHelpAttributes = "popover_unitInformation_help_attributes";
		public const string PopoverItemShopCategoryUnitCombat = "popover_itemShop_category_unitCombat";
		public const string PopoverItemShopCategoryUnitBooster = "popover_itemShop_category_unitBooster";
		public const string PopoverItemShopCategoryDefenseCombat = "popover_itemShop_category_defenseCombat";
		public const string PopoverItemShopCategoryDefenseBooster = "popover_itemShop_category_defenseBooster";
		/// <summary>
		/// Booster equip help popovers cover slots and availableList under
		/// popover_equipBooster_help_.
		/// </summary>
		public const string PopoverEquipBoosterHelpSlots = "popover_equipBooster_help_slots";
		public const string PopoverEquipBoosterHelpAvailableList = "popover_equipBooster_help_availableList";
		/// <summary>
		/// Attribute info popovers cover gain rates, armor, damage and healthPoints under
		/// popover_attribute_info_.
		/// </summary>
		public const string PopoverAttributeInfoSteelGainRate = "popover_attribute_info_steelGainRate";
		public const string PopoverAttributeInfoPvpPointsGainRate = "popover_attribute_info_pvpPointsGainRate";
		public const string PopoverAttributeInfoPlayerXpGainRate = "popover_attribute_info_playerXpGainRate";
		public const string PopoverAttributeInfoFuelGainRate = "popover_attribute_info_fuelGainRate";
		public const string PopoverAttributeInfoArmor = "popover_attribute_info_armor";
		/// <summary>
		/// The inventory dialog has an empty-state key and a delete confirmation pair with title
		/// and description.
		/// </summary>
		public const string InventoryDialogEmptyInfo = "inventory_dialog_empty_info";
		public const string InventoryDialogDeleteConfirmationTitle = "inventory_dialog_delete_confirmation_title";
		public const string InventoryDialogDeleteConfirmationDescription = "inventory_dialog_delete_confirmation_description";
		public const string GenericFeatureInventory = "generic_feature_inventory";
		public const string GenericButtonShop = "generic_button_shop";
		/// <summary>
		/// These consumables_ keys (with a trailing s) are separate from the consumable_ keys below
		/// (no s). The two prefixes give identifiers starting Consumables… and Consumable….
		/// </summary>
		public const string ConsumablesEquippedAmountRemaining = "consumables_equipped_amountRemaining";
		public const string ConsumablesConsumableLevelInfo = "consumables_consumableLevel_info";
		public const string ConsumablesCategoryRewardBooster = "consumables_category_rewardBooster";
		public const string ConsumablesCategoryCombatBooster = "consumables_category_combatBooster";
		public const string ConsumablesBoosterName = "consumables_booster_name";
		/// <summary>
		/// Each of the fourteen consumables in this block has a _name key and a _description key.
		/// The doubled word in "consumable_consumable…" also appears in the identifiers.
		/// </summary>
		public const string ConsumableConsumableUnitBoosterUnitXpName = "consumable_consumableUnitBoosterUnitXp_name";
		public const string ConsumableConsumableUnitBoosterUnitXpDescription = "consumable_consumableUnitBoosterUnitXp_description";
		public const string ConsumableConsumableUnitBoosterSteelName = "consumable_consumableUnitBoosterSteel_name";
		public const string ConsumableConsumableUnitBoosterSteelDescription = "consumable_consumableUnitBoosterSteel_description";
		public const string ConsumableConsumableUnitBoosterPvpPointsName = "consumable_consumableUnitBoosterPvpPoints_name";
		public const string ConsumableConsumableUnitBoosterPvpPointsDescription = "consumable_consumableUnitBoosterPvpPoints_description";
		public const string ConsumableConsumableUnitBoosterPlayerXpName = "consumable_consumableUnitBoosterPlayerXp_name";
		public const string ConsumableConsumableUnitBoosterPlayerXpDescription = "consumable_consumableUnitBoosterPlayerXp_description";
		public const string ConsumableConsumableUnitBoosterFuelName = "consumable_consumableUnitBoosterFuel_name";
		public const string ConsumableConsumableUnitBoosterFuelDescription = "consumable_consumableUnitBoosterFuel_description";
		public const string ConsumableConsumableTankDamageName = "consumable_consumableTankDamage_name";
		public const string ConsumableConsumableTankDamageDescription = "consumable_consumableTankDamage_description";
		public const string ConsumableConsumableTankArmorName = "consumable_consumableTankArmor_name";
		public const string ConsumableConsumableTankArmorDescription = "consumable_consumableTankArmor_description";
		public const string ConsumableConsumableMortarTankDamageName = "consumable_consumableMortarTankDamage_name";
		public const string ConsumableConsumableMortarTankDamageDescription = "consumable_consumableMortarTankDamage_description";
		public const string ConsumableConsumableMortarTankArmorName = "consumable_consumableMortarTankArmor_name";
		public const string ConsumableConsumableMortarTankArmorDescription = "consumable_consumableMortarTankArmor_description";
		public const string ConsumableConsumableHeliDamageName = "consumable_consumableHeliDamage_name";
		public const string ConsumableConsumableHeliDamageDescription = "consumable_consumableHeliDamage_description";
		public const string ConsumableConsumableHeliArmorName = "consumable_consumableHeliArmor_name";
		public const string ConsumableConsumableHeliArmorDescription = "consumable_consumableHeliArmor_description";
		public const string ConsumableConsumableDefenseDamageName = "consumable_consumableDefenseDamage_name";
		public const string ConsumableConsumableDefenseDamageDescription = "consumable_consumableDefenseDamage_description";
		public const string ConsumableConsumableDefenseBoosterPvpPointsName = "consumable_consumableDefenseBoosterPvpPoints_name";
		public const string ConsumableConsumableDefenseBoosterPvpPointsDescription = "consumable_consumableDefenseBoosterPvpPoints_description";
		public const string ConsumableConsumableDefenseArmorName = "consumable_consumableDefenseArmor_name";
		public const string ConsumableConsumableDefenseArmorDescription = "consumable_consumableDefenseArmor_description";
		/// <summary>
		/// Purchase result alerts differ only in the camel segment, successfulPurchase or
		/// failedPurchase.
		/// </summary>
		public const string AlertShopSuccessfulPurchase = "alert_shop_successfulPurchase";
		public const string AlertShopFailedPurchase = "alert_shop_failedPurchase";
		/// <summary>
		/// The alliance rank limit alerts (lowest and highest reached) and the founded alert share
		/// alert_alliance_.
		/// </summary>
		public const string AlertAllianceRankLowestReached = "alert_alliance_rankLowestReached";
		public const string AlertAllianceRankHighestReached = "alert_alliance_rankHighestReached";
		public const string AlertAllianceFoundedSuccess = "alert_alliance_foundedSuccess";
		public const string GenericAttributeNamePlayerXpGainRate = "generic_attribute_name_playerXpGainRate";
		public const string GenericAttributeNamePvpPointsGainRate = "generic_attribute_name_pvpPointsGainRate";
		/// <summary>
		/// The x in "xAmount" is the start of the segment, so it is raised to give
		/// GenericNumberXAmount.
		/// </summary>
		public const string GenericNumberXAmount = "generic_number_xAmount";
		public const string ConsumablesInventoryOwnedAmount = "consumables_inventory_ownedAmount";
		public const string UnitInformationDialogButtonRepair = "unitInformation_dialog_button_repair";
		/// <summary>
		/// The damaged-units keys exist for the enemy-found and stage dialogs. The stage key
		/// repeats "dialog" ("stageDialog_dialog_"), which yields StageDialogDialogDamagedUnits.
		/// </summary>
		public const string EnemyFoundDialogDamagedUnits = "enemyFound_dialog_damagedUnits";
		public const string StageDialogDialogDamagedUnits = "stageDialog_dialog_damagedUnits";
		public const string PopoverAttributeInfoDamage = "popover_attribute_info_damage";
		public const string PopoverAttributeInfoHealthPoints = "popover_attribute_info_healthPoints";
		/// <summary>
		/// Help categories each have a _title key and numbered _text_N keys: towerTypes from 1 to
		/// 6; towerTypeGround, towerTypeAir and pvpTowers from 1 to 5; towerRanges, pvpDefenseGaps
		/// and pvpDefenseCover from 1 to 2.
		/// </summary>
		public const string HelpDialogTitle = "help_dialog_title";
		public const string HelpDialogCategoryTowerTypesTitle = "help_dialog_category_towerTypes_title";
		public const string HelpDialogCategoryTowerTypesText6 = "help_dialog_category_towerTypes_text_6";
		public const string HelpDialogCategoryTowerTypesText5 = "help_dialog_category_towerTypes_text_5";
		public const string HelpDialogCategoryTowerTypesText4 = "help_dialog_category_towerTypes_text_4";
		public const string HelpDialogCategoryTowerTypesText3 = "help_dialog_category_towerTypes_text_3";
		public const string HelpDialogCategoryTowerTypesText2 = "help_dialog_category_towerTypes_text_2";
		public const string HelpDialogCategoryTowerTypesText1 = "help_dialog_category_towerTypes_text_1";
		public const string HelpDialogCategoryTowerTypeGroundTitle = "help_dialog_category_towerTypeGround_title";
		public const string HelpDialogCategoryTowerTypeGroundText5 = "help_dialog_category_towerTypeGround_text_5";
		public const string HelpDialogCategoryTowerTypeGroundText4 = "help_dialog_category_towerTypeGround_text_4";
		public const string HelpDialogCategoryTowerTypeGroundText3 = "help_dialog_category_towerTypeGround_text_3";
		public const string HelpDialogCategoryTowerTypeGroundText2 = "help_dialog_category_towerTypeGround_text_2";
		public const string HelpDialogCategoryTowerTypeGroundText1 = "help_dialog_category_towerTypeGround_text_1";
		public const string HelpDialogCategoryTowerTypeAirTitle = "help_dialog_category_towerTypeAir_title";
		public const string HelpDialogCategoryTowerTypeAirText5 = "help_dialog_category_towerTypeAir_text_5";
		public const string HelpDialogCategoryTowerTypeAirText4 = "help_dialog_category_towerTypeAir_text_4";
		public const string HelpDialogCategoryTowerTypeAirText3 = "help_dialog_category_towerTypeAir_text_3";
		public const string HelpDialogCategoryTowerTypeAirText2 = "help_dialog_category_towerTypeAir_text_2";
		public const string HelpDialogCategoryTowerTypeAirText1 = "help_dialog_category_towerTypeAir_text_1";
		public const string HelpDialogCategoryTowerRangesTitle = "help_dialog_category_towerRanges_title";
		public const string HelpDialogCategoryTowerRangesText2 = "help_dialog_category_towerRanges_text_2";
		public const string HelpDialogCategoryTowerRangesText1 = "help_dialog_category_towerRanges_text_1";
		public const string HelpDialogCategoryPvpTowersTitle = "help_dialog_category_pvpTowers_title";
		public const string HelpDialogCategoryPvpTowersText5 = "help_dialog_category_pvpTowers_text_5";
		public const string HelpDialogCategoryPvpTowersText4 = "help_dialog_category_pvpTowers_text_4";
		public const string HelpDialogCategoryPvpTowersText3 = "help_dialog_category_pvpTowers_text_3";
		public const string HelpDialogCategoryPvpTowersText2 = "help_dialog_category_pvpTowers_text_2";
		public const string HelpDialogCategoryPvpTowersText1 = "help_dialog_category_pvpTowers_text_1";
		public const string HelpDialogCategoryPvpDefenseGapsTitle = "help_dialog_category_pvpDefenseGaps_title";
		public const string HelpDialogCategoryPvpDefenseGapsText2 = "help_dialog_category_pvpDefenseGaps_text_2";
		public const string HelpDialogCategoryPvpDefenseGapsText1 = "help_dialog_category_pvpDefenseGaps_text_1";
		public const string HelpDialogCategoryPvpDefenseCoverTitle = "help_dialog_category_pvpDefenseCover_title";
		public const string HelpDialogCategoryPvpDefenseCoverText2 = "help_dialog_category_pvpDefenseCover_text_2";
		public const string HelpDialogCategoryPvpDefenseCoverText1 = "help_dialog_category_pvpDefenseCover_text_1";
		public const string GenericMiscHelp = "generic_misc_help";
		/// <summary>
		/// The no-alliance description completes the point-event dialog description variants
		/// alongside alliance, daily and weekly.
		/// </summary>
		public const string EventPointEventDialogDescriptionNoAlliance = "event_pointEvent_dialog_description_noAlliance";
		/// <summary>
		/// The event name and description keys glue the variant into the segment (pointEventWeekly,
		/// pointEventDaily, pointEventAlliance) instead of adding a segment.
		/// </summary>
		public const string EventPointEventWeeklyName = "event_pointEventWeekly_name";
		public const string EventPointEventWeeklyDescription = "event_pointEventWeekly_description";
		public const string EventPointEventDailyName = "event_pointEventDaily_name";
		public const string EventPointEventDailyDescription = "event_pointEventDaily_description";
		public const string EventPointEventAllianceName = "event_pointEventAlliance_name";
		public const string EventPointEventAllianceDescription = "event_pointEventAlliance_description";
		public const string EventGenericEventsDescription = "event_generic_events_description";
		public const string BattleDetailDialogDefeatHelp = "battleDetail_dialog_defeatHelp";
		/// <summary>
		/// The leaf "Alliance" begins with a capital letter, and that capital is part of the key.
		/// The identifier BuildingContextMenuAlliance would look the same with a lower-case leaf.
		/// </summary>
		public const string BuildingContextMenuAlliance = "building_contextMenu_Alliance";
		/// <summary>
		/// Member search keys cover search, clearSearch_button, searchNotFound and leave. The
		/// button key adds a segment, which ends its identifier in …Button.
		/// </summary>
		public const string AllianceFeatureMembersListMemberClearSearchButton = "alliance_feature_membersList_member_clearSearch_button";
		public const string AllianceFeatureMembersListMemberSearch = "alliance_feature_membersList_member_search";
		public const string AllianceFeatureMembersListMemberLeave = "alliance_feature_membersList_member_leave";
		public const string AllianceFeatureMembersListMemberSearchNotFound = "alliance_feature_membersList_member_searchNotFound";
		public const string SocialMessagesInfoBattleRewardVersusLost = "social_messages_info_battleReward_versusLost";
		/// <summary>
		/// Google Play dialog keys cover title, sign-in and sign-out buttons, notes and connection
		/// status under googlePlay_dialog_.
		/// </summary>
		public const string GooglePlayDialogTitle = "googlePlay_dialog_title";
		public const string GooglePlayDialogSignOutButton = "googlePlay_dialog_signOut_button";
		public const string GooglePlayDialogSignInButton = "googlePlay_dialog_signIn_button";
		public const string GooglePlayDialogNoteNoMultiDevice = "googlePlay_dialog_note_noMultiDevice";
		public const string GooglePlayDialogInfo = "googlePlay_dialog_info";
		public const string GooglePlayDialogConnectingInfo = "googlePlay_dialog_connecting_info";
		public const string GooglePlayDialogConnectedInfo = "googlePlay_dialog_connected_info";
		public const string GooglePlayDialogAchievementsButton = "googlePlay_dialog_achievements_button";
		/// <summary>
		/// Achievement keys glue a digit to the topic, as in steelStorage1, and each has a _title
		/// key and a _description key. There are five achievements in this class.
		/// </summary>
		public const string GooglePlayAchievementSteelStorage1Title = "googlePlay_achievement_steelStorage1_title";
		public const string GooglePlayAchievementSteelStorage1Description = "googlePlay_achievement_steelStorage1_description";
		public const string GooglePlayAchievementFuelStorage1Title = "googlePlay_achievement_fuelStorage1_title";
		public const string GooglePlayAchievementFuelStorage1Description = "googlePlay_achievement_fuelStorage1_description";
		public const string GooglePlayAchievementCommanderLevel1Title = "googlePlay_achievement_commanderLevel1_title";
		public const string GooglePlayAchievementCommanderLevel1Description = "googlePlay_achievement_commanderLevel1_description";
		public const string GooglePlayAchievementCampaign1Title = "googlePlay_achievement_campaign1_title";
		public const string GooglePlayAchievementCampaign1Description = "googlePlay_achievement_campaign1_description";
		public const string GooglePlayAchievementBraveryPoints1Title = "googlePlay_achievement_braveryPoints1_title";
		public const string GooglePlayAchievementBraveryPoints1Description = "googlePlay_achievement_braveryPoints1_description";
		public const string GenericFeatureGooglePlay = "generic_feature_googlePlay";
		/// <summary>
		/// Demolish confirmation keys cover title, refund and info under
		/// demolishConfirmation_dialog_.
		/// </summary>
		public const string DemolishConfirmationDialogTitle = "demolishConfirmation_dialog_title";
		public const string DemolishConfirmationDialogRefund = "demolishConfirmation_dialog_refund";
		public const string DemolishConfirmationDialogInfo = "demolishConfirmation_dialog_info";
		/// <summary>
		/// Language change keys split into a dialog title and a confirmation pair of title and
		/// text.
		/// </summary>
		public const string ChangeLanguageDialogTitle = "changeLanguage_dialog_title";
		public const string ChangeLanguageConfirmationTitle = "changeLanguage_confirmation_title";
		public const string ChangeLanguageConfirmationText = "changeLanguage_confirmation_text";
		public const string BattleDetailDialogInvalidBattleTitle = "battleDetail_dialog_invalidBattle_title";
		public const string BattleDetailDialogInvalidBattleDescription = "battleDetail_dialog_invalidBattle_description";
		/// <summary>
		/// The demolish alert leaf starts with a capital letter, "LastResourceBuilding". The
		/// identifier cannot show that, so the value is the only exact form.
		/// </summary>
		public const string AlertDemolishLastResourceBuilding = "alert_demolish_LastResourceBuilding";
		/// <summary>
		/// Native language keys end in ISO 639-1 codes, with Chinese split by region into two
		/// segments. "zh_tw" maps to ZhTw and "zh_cn" maps to ZhCn. There are twenty-five codes
		/// here.
		/// </summary>
		public const string LanguageNativeZhTw = "language_native_zh_tw";
		public const string LanguageNativeZhCn = "language_native_zh_cn";
		public const string LanguageNativeTr = "language_native_tr";
		public const string LanguageNativeSv = "language_native_sv";
		public const string LanguageNativeSk = "language_native_sk";
		public const string LanguageNativeRu = "language_native_ru";
		public const string LanguageNativeRo = "language_native_ro";
		public const string LanguageNativePt = "language_native_pt";
		public const string LanguageNativePl = "language_native_pl";
		public const string LanguageNativeNo = "language_native_no";
		public const string LanguageNativeNl = "language_native_nl";
		public const string LanguageNativeKo = "language_native_ko";
		public const string LanguageNativeJa = "language_native_ja";
		public const string LanguageNativeIt = "language_native_it";
		public const string LanguageNativeHu = "language_native_hu";
		public const string LanguageNativeFr = "language_native_fr";
		public const string LanguageNativeFi = "language_native_fi";
		public const string LanguageNativeEs = "language_native_es";
		public const string LanguageNativeEn = "language_native_en";
		public const string LanguageNativeEl = "language_native_el";
		public const string LanguageNativeDe = "language_native_de";
		public const string LanguageNativeDa = "language_native_da";
		public const string LanguageNativeCs = "language_native_cs";
		public const string LanguageNativeAr = "language_native_ar";
		public const string LanguageNativeBg = "language_native_bg";
		/// <summary>
		/// Each single-letter segment is raised, so "generic_time_t2_h" becomes GenericTimeT2H. The
		/// t1 and t2 keys are used as they stand.
		/// </summary>
		public const string GenericTimeT2H = "generic_time_t2_h";
		public const string GenericTimeT2M = "generic_time_t2_m";
		public const string GenericTimeT2D = "generic_time_t2_d";
		public const string GenericTimeT1S = "generic_time_t1_s";
		/// <summary>
		/// The savegame-restored dialog has info and title keys, declared far apart.
		/// </summary>
		public const string GooglePlaySavegameRestoredDialogInfo = "googlePlay_savegameRestored_dialog_info";
		/// <summary>
		/// The minimum range stat follows the snake-case unit_stat_ pattern of max_range.
		/// </summary>
		public const string UnitStatMinRange = "unit_stat_min_range";
		public const string UnitNameMortarTankShort = "unit_name_mortarTank_short";
		public const string UnitNameMortarTank = "unit_name_mortarTank";
		/// <summary>
		/// The replay and revenge buttons under social_messages_button_ sit apart from
		/// social_messages_revenge_button, which uses a different segment order.
		/// </summary>
		public const string SocialMessagesButtonWatchReplay = "social_messages_button_watchReplay";
		public const string SocialMessagesButtonRevengeAttack = "social_messages_button_revengeAttack";
		public const string PrimeDayH90UnitForFreeAtLevelInfo = "primeDay_h90UnitForFreeAtLevel_info";
		/// <summary>
		/// The precombat spawn limit key is the only key under the precombat_ prefix.
		/// </summary>
		public const string PrecombatUnitSpawnLimit = "precombat_unitSpawnLimit";
		public const string PopoverInventoryCategoryUnitCombat = "popover_inventory_category_unitCombat";
		public const string PopoverInventoryCategoryUnitBooster = "popover_inventory_category_unitBooster";
		public const string PopoverInventoryCategoryDefenseCombat = "popover_inventory_category_defenseCombat";
		public const string PopoverInventoryCategoryDefenseBooster = "popover_inventory_category_defenseBooster";
		/// <summary>
		/// The battle replay popover key is separate from the battleReplay_ family declared a few
		/// lines below.
		/// </summary>
		public const string PopoverBattleReplayInfo = "popover_battleReplay_info";
		/// <summary>
		/// Inventory dialog categories cover the four combat and booster categories and have no
		/// unitXp variant.
		/// </summary>
		public const string InventoryDialogCategoryUnitCombat = "inventory_dialog_category_unitCombat";
		public const string InventoryDialogCategoryUnitBooster = "inventory_dialog_category_unitBooster";
		public const string InventoryDialogCategoryDefenseCombat = "inventory_dialog_category_defenseCombat";
		public const string InventoryDialogCategoryDefenseBooster = "inventory_dialog_category_defenseBooster";
		/// <summary>
		/// The resume and exit buttons join the generic_button_ family declared near the top.
		/// </summary>
		public const string GenericButtonResume = "generic_button_resume";
		public const string GenericButtonExit = "generic_button_exit";
		/// <summary>
		/// Mortar building keys follow the name and description pair rule, including the
		/// PVP-suffixed tower variant.
		/// </summary>
		public const string BuildingNameMortarTowerPVP = "building_name_mortarTowerPVP";
		public const string BuildingNameMortarTower = "building_name_mortarTower";
		public const string BuildingNameMortarTankBuilding = "building_name_mortarTankBuilding";
		public const string BuildingDescriptionMortarTowerPVP = "building_description_mortarTowerPVP";
		public const string BuildingDescriptionMortarTower = "building_description_mortarTower";
		public const string BuildingDescriptionMortarTankBuilding = "building_description_mortarTankBuilding";
		/// <summary>
		/// The mortar attack counter lives under battleScreen_ with retreat and cancelAction.
		/// </summary>
		public const string BattleScreenMortarAttacksRemaining = "battleScreen_mortarAttacksRemaining";
		/// <summary>
		/// Battle replay keys cover the watch-again button and attacker info under battleReplay_.
		/// </summary>
		public const string BattleReplayButtonWatchAgain = "battleReplay_button_watchAgain";
		public const string BattleReplayAttackerInfo = "battleReplay_attacker_info";
		/// <summary>
		/// These combat and inventory alerts follow the alert_ rule, either as one camel phrase or
		/// with an extra area segment.
		/// </summary>
		public const string AlertNoRemainingMortarAttacks = "alert_noRemainingMortarAttacks";
		public const string AlertInventoryDialogDeleteSuccess = "alert_inventory_dialog_deleteSuccess";
		public const string AlertCombatUnitSpawnLimitReached = "alert_combat_unitSpawnLimitReached";
		public const string AlertCombatAmountUnitSpawnsRemaining = "alert_combat_amountUnitSpawnsRemaining";
		/// <summary>
		/// The missing-replay alert adds battleReport_dialog_ after alert_ and maps to
		/// AlertBattleReportDialogNoReplayFound.
		/// </summary>
		public const string AlertBattleReportDialogNoReplayFound = "alert_battleReport_dialog_noReplayFound";
		public const string GooglePlaySavegameRestoredDialogTitle = "googlePlay_savegameRestored_dialog_title";
		/// <summary>
		/// This is the description half of the package unit XP consumable pair, whose _name key is
		/// declared much earlier.
		/// </summary>
		public const string ConsumablePackageUnitXpDescription = "consumable_packageUnitXp_description";
		/// <summary>
		/// With this key, popover_inventory_category_ covers all five item categories, including
		/// unitXp, which inventory_dialog_category_ lacks.
		/// </summary>
		public const string PopoverInventoryCategoryUnitXp = "popover_inventory_category_unitXp";
	}
}
