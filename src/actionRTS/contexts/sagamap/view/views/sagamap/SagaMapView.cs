/*
 * Builds and scrolls the saga map. GenerateSagaMap clears the previous map, records every level
 * and sub-level by id, and requests one prefab per chapter at z = index × ChapterLength. Each load
 * callback parents its chapter, binds the chapter's stage buttons to the recorded levels, widens
 * the camera's z range and, if the button for the wanted stage now exists, moves the camera there.
 * A generation counter throws away loads that finish after a newer build or a Clear. Swipes and
 * FocusOnStage move only the camera's z, clamped to the loaded chapters.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using com.elroria.actionRTS.utils.helpers;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.sagamap.view.views.sagamap
{
    /// <summary>
    /// The saga map: one prefab per chapter, laid out one after another along the world z axis,
    /// each holding the stage buttons of its levels. The camera only scrolls along z, kept within
    /// the chapters that are loaded.
    /// </summary>
    public class SagaMapView : View
    {
        [SerializeField]
        protected SagaMapCameraView CameraView;

        [SerializeField]
        protected Transform ChaptersContainer;

        /// <summary>
        /// Distance between the starts of two chapters (world units along z).
        /// </summary>
        [SerializeField]
        protected float ChapterLength = 500f;

        [SerializeField]
        protected GameObject TapEffectPrefab;

        [SerializeField]
        protected float TapEffectDuration = 1f;

        /// <summary>
        /// Keyed by the id set on each button; filled only as chapters finish loading, so it can
        /// lag behind levels.
        /// </summary>
        private readonly Dictionary<int, SagaMapStageButtonView> stageButtons = new Dictionary<int, SagaMapStageButtonView>();
        /// <summary>
        /// Every level and sub-level of the current map, filled all at once in GenerateSagaMap; a
        /// later duplicate ID overwrites the earlier entry.
        /// </summary>
        private readonly Dictionary<int, SagaMapLevelInfoVO> levels = new Dictionary<int, SagaMapLevelInfoVO>();
        /// <summary>
        /// Loaded chapters in arrival order, which need not be chapter order.
        /// </summary>
        private readonly List<GameObject> chapterObjects = new List<GameObject>();
        private int currentLevelId = -1;
        /// <summary>
        /// Stage the camera should move to once its button exists; -1 means none.
        /// </summary>
        private int pendingFocusStageId = -1;
        /// <summary>
        /// Incremented by every Clear and by GenerateSagaMap; each load callback compares the value
        /// it captured against it to tell whether it still belongs to the current map.
        /// </summary>
        private int generation;
        /// <summary>
        /// These bounds are meaningful only while chapterObjects is non-empty; ClampCameraZ ignores
        /// them otherwise.
        /// </summary>
        private float minCameraZ;
        private float maxCameraZ;

        /// <summary>
        /// Points at the last awakened instance; OnDestroy clears it only while it still points at
        /// this one, so destroying an older instance never unsets a newer one.
        /// </summary>
        public static SagaMapView Instance { get; private set; }

        public int ChapterCount
        {
            get { return chapterObjects.Count; }
        }

        public IEnumerable<SagaMapStageButtonView> StageButtons
        {
            get { return stageButtons.Values; }
        }

        protected override void Awake()
        {
            base.Awake();
            Instance = this;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public void Init(IInputManager inputManager, ActionSet actionSet)
        {
            // Without a CameraView no touch input or swipe callback is set up, and the map cannot
            // scroll.
            if (CameraView != null)
            {
                CameraView.InitTouchInput(inputManager, actionSet);
                CameraView.InitCallbacks(OnCameraSwipe);
            }
        }

        /// <summary>
        /// Rebuilds the map: the chapter prefabs load asynchronously; as each arrives its stage
        /// buttons get their level's state, and the camera goes to the current level once its
        /// button exists.
        /// </summary>
        public void GenerateSagaMap(SagaMapInfoVO sagaMapInfo)
        {
            Clear();
            if (sagaMapInfo == null)
            {
                return;
            }

            // Clear has already incremented the counter; this second increment gives the new build
            // its own value, which every load callback started in the loop below captures.
            int thisGeneration = ++generation;
            currentLevelId = sagaMapInfo.CurrentSagaMapLevelID;
            // The camera move to the current level is deferred until that level's button has
            // loaded.
            pendingFocusStageId = currentLevelId;

            for (int i = 0; i < sagaMapInfo.SagaMapChapters.Count; i++)
            {
                SagaMapChapterInfoVO chapter = sagaMapInfo.SagaMapChapters[i];
                for (int j = 0; j < chapter.SagaMapLevels.Count; j++)
                {
                    AddLevel(chapter.SagaMapLevels[j]);
                }

                // Chapter i starts at i × ChapterLength: with the default 500, the third chapter
                // (i = 2) sits at z = 1000. The position is built inside the loop, so each
                // callback places its own chapter.
                Vector3 chapterPosition = new Vector3(0f, 0f, i * ChapterLength);
                PrefabHelper.Instantiate(chapter.PrefabName, (name, chapterObject) =>
                {
                    // A failed load (null) is dropped, and a chapter that arrives after a newer
                    // build or a Clear is destroyed instead of being added to the wrong map.
                    if (chapterObject == null || thisGeneration != generation)
                    {
                        if (chapterObject != null)
                        {
                            Destroy(chapterObject);
                        }

                        return;
                    }

                    OnChapterLoaded(chapterObject, chapterPosition);
                });
            }
        }

        /// <summary>
        /// Moves the camera along z to the given stage; waits for the stage's chapter when it is
        /// not loaded yet.
        /// </summary>
        public void FocusOnStage(int stageId)
        {
            SagaMapStageButtonView button;
            // An unknown button or a missing camera keeps the request pending; OnChapterLoaded
            // retries it as each chapter arrives.
            if (!stageButtons.TryGetValue(stageId, out button) || CameraView == null)
            {
                pendingFocusStageId = stageId;
                return;
            }

            pendingFocusStageId = -1;
            Transform cameraTransform = CameraView.transform;
            Vector3 position = cameraTransform.position;
            // Only z changes, and the camera's x and y keep their values; the stage's z is clamped
            // into the loaded chapters' range.
            position.z = ClampCameraZ(button.transform.position.z);
            cameraTransform.position = position;
        }

        public void ShowSagaMapLevelTapEffect(Vector3 position)
        {
            if (TapEffectPrefab == null)
            {
                return;
            }

            GameObject effect = Instantiate(TapEffectPrefab, position, Quaternion.identity);
            // The effect destroys itself TapEffectDuration seconds after it spawns.
            Destroy(effect, TapEffectDuration);
        }

        public SagaMapStageButtonView GetStageButton(int stageId)
        {
            SagaMapStageButtonView button;
            // Returns null for an id that has no loaded button.
            stageButtons.TryGetValue(stageId, out button);
            return button;
        }

        private void AddLevel(SagaMapLevelInfoVO level)
        {
            // The recursion flattens sub-levels into the same dictionary, so buttons for
            // sub-levels also find their info.
            levels[level.ID] = level;
            if (level.SubLevels == null)
            {
                return;
            }

            for (int i = 0; i < level.SubLevels.Count; i++)
            {
                AddLevel(level.SubLevels[i]);
            }
        }

        private void OnChapterLoaded(GameObject chapterObject, Vector3 position)
        {
            // With worldPositionStays false, the chapter keeps its local layout under the
            // container; the next line then sets its local z offset.
            chapterObject.transform.SetParent(ChaptersContainer != null ? ChaptersContainer : transform, false);
            chapterObject.transform.localPosition = position;
            chapterObjects.Add(chapterObject);

            // includeInactive is true, so buttons in disabled parts of the prefab are bound as
            // well.
            SagaMapStageButtonView[] buttons = chapterObject.GetComponentsInChildren<SagaMapStageButtonView>(true);
            for (int i = 0; i < buttons.Length; i++)
            {
                SagaMapStageButtonView button = buttons[i];
                SagaMapLevelInfoVO level;
                // A button whose id has no level info is still registered but keeps its prefab
                // state; only the level whose ID equals currentLevelId gets the current marker.
                if (levels.TryGetValue(button.SagaMapLevelId, out level))
                {
                    button.SetLevelInfo(level, level.ID == currentLevelId);
                }

                // A later button with the same id replaces the earlier one in the lookup.
                stageButtons[button.SagaMapLevelId] = button;
            }

            UpdateCameraBounds();
            if (pendingFocusStageId >= 0 && stageButtons.ContainsKey(pendingFocusStageId))
            {
                FocusOnStage(pendingFocusStageId);
            }
        }

        private void UpdateCameraBounds()
        {
            bool first = true;
            foreach (GameObject chapter in chapterObjects)
            {
                // Reads each chapter's world z, so the range runs from the lowest chapter start to
                // the highest start plus ChapterLength: chapters at 0 and 500 give 0..1000. The
                // range is recomputed from all chapters on every load because they can arrive in
                // any order.
                float start = chapter.transform.position.z;
                float end = start + ChapterLength;
                if (first)
                {
                    minCameraZ = start;
                    maxCameraZ = end;
                    first = false;
                }
                else
                {
                    minCameraZ = Mathf.Min(minCameraZ, start);
                    maxCameraZ = Mathf.Max(maxCameraZ, end);
                }
            }
        }

        private float ClampCameraZ(float z)
        {
            // Before any chapter has loaded, z passes through unclamped.
            return chapterObjects.Count > 0 ? Mathf.Clamp(z, minCameraZ, maxCameraZ) : z;
        }

        /// <summary>
        /// A vertical swipe (screen y) scrolls the map along z, against the finger.
        /// </summary>
        private void OnCameraSwipe(Vector3 direction)
        {
            if (CameraView == null)
            {
                return;
            }

            Transform cameraTransform = CameraView.transform;
            Vector3 position = cameraTransform.position;
            // Subtracting direction.y means an upward swipe (positive y) lowers z; the y value is
            // applied one to one as world units before clamping.
            position.z = ClampCameraZ(position.z - direction.y);
            cameraTransform.position = position;
        }

        private void Clear()
        {
            // Invalidates loads still in flight from the previous build before its objects are
            // removed.
            generation++;
            for (int i = 0; i < chapterObjects.Count; i++)
            {
                if (chapterObjects[i] != null)
                {
                    Destroy(chapterObjects[i]);
                }
            }

            chapterObjects.Clear();
            // Destroying a chapter also destroys its child buttons, so the button lookup has to be
            // emptied together with the chapter list.
            stageButtons.Clear();
            levels.Clear();
            currentLevelId = -1;
            pendingFocusStageId = -1;
        }
    }
}
