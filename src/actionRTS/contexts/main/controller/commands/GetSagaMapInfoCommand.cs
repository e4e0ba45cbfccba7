/*
 * Builds the saga map view data from SagaMapModel and dispatches it in a SagaMapInfoVO. Chapters
 * become SagaMapChapterInfoVOs, and each level is placed either as a main level of its chapter or
 * as a sub level under a main level, depending on its RequiredLevel and LevelType. Main levels get
 * a running stage number and sub levels get a stage and sub number, both as localized text with
 * replacements. The id of the last unlocked level visited is reported along with the chapters.
 */
using com.elroria.actionRTS.contexts.main.controller.signals;
using strange.extensions.command.impl;
using com.elroria.actionRTS.contexts.main.model.sagaMap;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.localization.vos;
using System.Collections;
using com.elroria.actionRTS.balancing.gen.enums;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class GetSagaMapInfoCommand : Command
	{
        [Inject]
        public ISagaMapService SagaMapService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public SagaMapModel SagaMapModel { get; set; }

        [Inject]
        public GetSagaMapInfoConfirmSignal GetSagaMapInfoConfirmSignal { get; set; }
        
        public GetSagaMapInfoCommand()
        {

        }

        public override void Execute()
        {
            //for now we don't have any saga map info request, everything is already available and this command
            //will just return all requested information to the client
            List<SagaMapChapterInfoVO> chapterInfoVOs = new List<SagaMapChapterInfoVO>();
            // Stays 0 when no level is unlocked.
            int currentSagaMapLevelID = 0;
            // The running stage number is shared by all chapters, so numbering carries on from
            // chapter to chapter instead of restarting; only main levels raise it.
            int normalLevelCount = 0;
            for (int i = 0; i < SagaMapModel.SagaMapChapters.Count; i++)
            {
                SagaMapChapterModel chapterModel = SagaMapModel.SagaMapChapters[i];
                // Chapters without levels are left out of the result entirely.
                if (chapterModel.SagaMapLevels.Count == 0)
                {
                    continue;
                }//if

                SagaMapChapterInfoVO chapterInfoVO = new SagaMapChapterInfoVO()
                {
                    ID = chapterModel.ID,
                    PrefabName = chapterModel.AssetName
                };
                chapterInfoVOs.Add(chapterInfoVO);

                for (int j = 0; j < chapterModel.SagaMapLevels.Count; j++)
                {
                    SagaMapLevelModel mainLevelModel = chapterModel.SagaMapLevels[j];

                    // The star and map dictionaries are copied into new Dictionary instances, so
                    // the VO does not share those dictionaries with the model.
                    SagaMapLevelInfoVO mainLevelInfoVO = new SagaMapLevelInfoVO()
                    {
                        ID = mainLevelModel.ID,
                        EarnedStars = new Dictionary<contexts.gameplay.enums.BattleDifficulty, int>(mainLevelModel.EarnedStars),
                        MapID = new Dictionary<contexts.gameplay.enums.BattleDifficulty, int>(mainLevelModel.MapID),
                        LevelType = mainLevelModel.LevelType,
                        IsUnlocked = mainLevelModel.IsUnlocked,
                        AllowedUnitAmount = mainLevelModel.AllowedUnitAmount
                    };

                    // Overwritten by each unlocked level in chapter and level order, so the final
                    // value belongs to the last unlocked level, even one that is not placed below.
                    if (mainLevelModel.IsUnlocked)
                    {
                        currentSagaMapLevelID = mainLevelModel.ID;
                    }

                    // The first level of a chapter always becomes a main level, whatever its
                    // LevelType or RequiredLevel.
                    if (chapterInfoVO.SagaMapLevels.Count == 0)
                    {
                        chapterInfoVO.SagaMapLevels.Add(mainLevelInfoVO);

                        normalLevelCount++;
                        mainLevelInfoVO.Name = new TextLocalizeVO()
                        {
                            TextId = "sagaMap_stageNumber",
                            Replacements = new Hashtable()
                            {
                                { "{SAGAMAPLEVEL}", normalLevelCount }
                            }
                        };
                    }
                    else
                    {
                        // A level is placed only if its required level was already placed earlier
                        // in the same chapter; if no match is found, the level is not added to any
                        // list.
                        for (int levelIndex = 0; levelIndex < chapterInfoVO.SagaMapLevels.Count; levelIndex++)
                        {
                            SagaMapLevelInfoVO tempMainLevelInfoVO = chapterInfoVO.SagaMapLevels[levelIndex];
                            //if there is a main level as required level, add it to the main levels list
                            if (tempMainLevelInfoVO.ID == mainLevelModel.RequiredLevel.ID)
                            {
                                // The required level is a main level: Normal and Boss levels
                                // become the next main level, and Challenge levels become its sub
                                // levels. Example: A normal, B normal requiring A, C challenge
                                // requiring B gives stage 1, stage 2, and 2-1 under B.
                                switch (mainLevelModel.LevelType)
                                {
                                    // Placed after the level it requires and numbered with the
                                    // incremented counter.
                                    case SagaMapLevelType.Normal:
                                    case SagaMapLevelType.Boss:
                                        chapterInfoVO.SagaMapLevels.Add(mainLevelInfoVO);

                                        normalLevelCount++;
                                        mainLevelInfoVO.Name = new TextLocalizeVO()
                                        {
                                            TextId = "sagaMap_stageNumber",
                                            Replacements = new Hashtable()
                                            {
                                                { "{SAGAMAPLEVEL}", normalLevelCount }
                                            }
                                        };

                                        break;
                                    // The sub number is the count after adding, so it starts at 1;
                                    // the stage number is the current running counter, not a
                                    // stored number of the parent.
                                    case SagaMapLevelType.Challenge:
                                        tempMainLevelInfoVO.SubLevels.Add(mainLevelInfoVO);

                                        mainLevelInfoVO.Name = new TextLocalizeVO()
                                        {
                                            TextId = "sagaMap_stageNumber_subNumber",
                                            Replacements = new Hashtable() 
                                            { 
                                                { "{SAGAMAPLEVEL}", normalLevelCount }, 
                                                { "{SUBLEVEL}", tempMainLevelInfoVO.SubLevels.Count } 
                                            }
                                        };

                                        break;
                                }

                                // A match has been found, so the scan of main levels stops; any
                                // LevelType other than these three adds nothing.
                                break;
                            }

                            //if there is a sub level as required level, add it to the right main level that contains it
                            for (int subLevelIdx = 0; subLevelIdx < tempMainLevelInfoVO.SubLevels.Count; subLevelIdx++)
                            {
                                // Handles chains such as D requiring challenge C: D joins C's
                                // parent, here giving 2-2.
                                SagaMapLevelInfoVO subLevelInfoVO = tempMainLevelInfoVO.SubLevels[subLevelIdx];
                                if (subLevelInfoVO.ID == mainLevelModel.RequiredLevel.ID)
                                {
                                    // A level whose required level is a sub level is added as a
                                    // sub level of the same parent, whatever its own LevelType,
                                    // and the stage counter is not raised.
                                    tempMainLevelInfoVO.SubLevels.Add(mainLevelInfoVO);

                                    mainLevelInfoVO.Name = new TextLocalizeVO()
                                    {
                                        TextId = "sagaMap_stageNumber_subNumber",
                                        Replacements = new Hashtable() 
                                        { 
                                            { "{SAGAMAPLEVEL}", normalLevelCount }, 
                                            { "{SUBLEVEL}", tempMainLevelInfoVO.SubLevels.Count } 
                                        }
                                    };

                                    // This only ends the scan of this main level's sub levels; the
                                    // outer scan over main levels goes on.
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Every chapter and level has now been processed, and the result is sent in one
            // dispatch.
            GetSagaMapInfoConfirmSignal.Dispatch(new SagaMapInfoVO()
            {
                SagaMapChapters = chapterInfoVOs,
                CurrentSagaMapLevelID = currentSagaMapLevelID
            });
        }
	}
}
