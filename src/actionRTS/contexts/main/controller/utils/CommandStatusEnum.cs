/*
 * Lists outcomes a command can report: None and Success, generic failures such as Failed, Timeout
 * and UnknownError, and specific rejections for names, alliances, buildings, slots, resources and
 * ranks.
 */
namespace com.elroria.actionRTS.contexts.main.controller.utils {
    public enum CommandStatusEnum {
        /// <summary>
        /// None is the first member and so the default value, 0, of an unset status.
        /// </summary>
        None,
        Success,
        Failed,
        UnmappedStatusCode,
        UnknownError,
        InvalidOnServer,
        Timeout,
        AllianceFull,
        DescriptionTooLong,
        DescriptionUsedBadWord,
        DuplicatedItem,
        EmptyPlayerName,
        HasOngoingConstruction,
        InvalidBuilding,
        InvalidCharacter,
        InvalidDefenseBase,
        InvalidMapping,
        InvalidMember,
        InvalidParameters,
        InvalidRotation,
        InvalidSlot,
        IsNumber,
        ItemNotUnderConstruction,
        MappingIncomplete,
        MaxBuildingCountReached,
        NameAlreadyExists,
        NameAlreadySet,
        NameContainsInvalidCharacter,
        NameIsNumber,
        NameTooLong,
        NameTooShort,
        NameUsedBadWord,
        NoPermission,
        NoUnitsAvailableForBattle,
        NotCollectible,
        NotCompleted,
        /// <summary>
        /// Two shortfalls are kept apart: hard currency and other resources.
        /// </summary>
        NotEnoughHardCurrency,
        NotEnoughResources,
        PlayerLevelTooLow,
        PlayerNameAlreadyExists,
        SlotRequirementNotSatisfied,
        UsedBadWord,
        RankTooHigh,
        RankTooLow,
        InvalidAlliance,
        NoResourceProductionBuildingsLeft,
        CanOnlyHaveOneGeneral,
        NoRankAvailable
    }
}
