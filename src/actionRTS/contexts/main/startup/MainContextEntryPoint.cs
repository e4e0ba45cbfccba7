/*
 * Boots the main StrangeIoC context from a scene object that survives scene loads, then drives
 * periodic game signals from Unity's frame loop. Awake sets the frame rate and the HTTPS
 * certificate callback, creates the MainContext and publishes the static Instance. Start starts
 * the context and tries Init, which looks up three signals from the injection binder. If either
 * required signal is missing, Init is retried on every Update until both resolve, and only then is
 * the loaded signal dispatched. After that, each frame checks the back key and adds up time for
 * the once-per-second signals, while pause events either reload a reset scene or are forwarded.
 */
using System.Net;
using System.Net.Security;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.gameEntity.signals;
using com.elroria.ggLog;
using com.elroria.network.messageInterception.signals;
using com.elroria.network.signals;
using Core.SSLValidation;
using strange.extensions.context.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.startup {
    public class MainContextEntryPoint : ContextView {
        /// <summary>
        /// Set only by Init once the required signals resolve; it gates Update's work and the
        /// forwarding of pause events.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Pause state from the previous OnApplicationPause call, used to detect the step from
        /// paused to resumed.
        /// </summary>
        private bool isPaused;
        
        private InterceptionTimeoutCheckSignal updateInterceptionCheckSignal;
        private GameEntityUpdateIntervalBuffsSignal updateIntervalBuffsSignal;
        private PingPongSignal pingPongSignal;

        /// <summary>
        /// Seconds gathered toward the next one-second tick; it keeps the fractional remainder
        /// between ticks.
        /// </summary>
        private float passedTime;

        public MainContext mainContext { get; private set; }

        public static MainContextEntryPoint Instance { get; private set; }
        
        public void Awake() {
            Application.targetFrameRate = 60;

            // Every request made through ServicePointManager in this process now has its server
            // certificate checked by this mapping callback.
            ServicePointManager.ServerCertificateValidationCallback = SSLCertificatesMappings.Instance.ValidateServerCertificate;

            GameObject mainContextEntryPointGameObject = transform.gameObject;
            // Keeps this object, and so the context it owns, alive when SceneManager.LoadScene
            // replaces the scene.
            DontDestroyOnLoad(mainContextEntryPointGameObject);
            
            mainContext = new MainContext(this, true);
            context = mainContext;
            
            Instance = this;
        }

        public void Start() {
            // The context is started before Init, because Init resolves signals through this
            // context's injection binder.
            context.Start();

            Init();
        }

        private void Init() {
            updateInterceptionCheckSignal = mainContext.injectionBinder.GetInstance<InterceptionTimeoutCheckSignal>();
            updateIntervalBuffsSignal = mainContext.injectionBinder.GetInstance<GameEntityUpdateIntervalBuffsSignal>();
            pingPongSignal = mainContext.injectionBinder.GetInstance<PingPongSignal>();
            
            // The ping-pong signal is optional. If either of the other two is missing, initialized
            // stays false and Update calls Init again on the next frame.
            if(updateInterceptionCheckSignal == null || updateIntervalBuffsSignal == null) {
                GGLog.Log("Postponing Context Initialization", LogMessageType.GameLogic);
                return;
            }
            
            // Runs once, with the active scene's name, because initialized is set right after and
            // Init is not called again.
            mainContext.MainContextLoadedSignal.Dispatch(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            initialized = true;
        }

        public void Update() {
            if(!initialized) {
                Init();
                // Still unresolved, so this frame is skipped completely.
                if(!initialized) {
                    return;
                }
            }
            
            VerifyAndroidBackButtonPress();
            TriggerUpdateEachSecondSignals();
        }

        private void TriggerUpdateEachSecondSignals() {
            passedTime += Time.deltaTime;
            // Example: frame times of 0.6 and 0.5 bring the total to 1.1, which fires one tick and
            // leaves 0.1. A single long frame of 2.5 fires only one tick, and the remaining 1.5
            // fires another on the next frame.
            if(passedTime >= 1) {
                if(updateInterceptionCheckSignal != null) {
                    updateInterceptionCheckSignal.Dispatch();
                    updateIntervalBuffsSignal.Dispatch();
                    if(pingPongSignal != null) {
                        pingPongSignal.Dispatch(1);
                    }
                }
                // Subtracting instead of resetting to zero keeps the remainder, so ticks do not
                // drift later.
                passedTime -= 1;
            }
        }

        protected override void OnDestroy() {
            base.OnDestroy();
            if(mainContext != null) {
                // The context is removed before its destroyed signal is dispatched.
                mainContext.OnRemove();
                mainContext.MainContextDestroyedSignal.Dispatch();
            }
            // Clears the static reference so a destroyed view cannot be reached through Instance.
            Instance = null;
        }

        private void VerifyAndroidBackButtonPress() {
            // In Unity the Android back button reports as KeyCode.Escape. The signal is looked up
            // on each press and skipped if it cannot be resolved.
            if(Input.GetKeyDown(KeyCode.Escape)) {
                BackButtonPressedSignal backButtonPressedSignal = mainContext.injectionBinder.GetInstance<BackButtonPressedSignal>();
                if(backButtonPressedSignal != null) {
                    backButtonPressedSignal.Dispatch();
                }
            }
        }
        
        public void OnApplicationPause(bool paused) {
            // Coming back to the foreground while the context is not ready triggers a full reload.
            // The scene name is the enum name plus a suffix, so Reset becomes "ResetScene".
            if(isPaused && !paused && !mainContext.IsReady) {
                GGLog.LogWarning("Application came to foreground: Doing a full reload!", LogMessageType.Network);
                string sceneName = SceneEnum.Reset + "Scene";
                UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
            }
            else if(initialized) {
                mainContext.injectionBinder.GetInstance<ApplicationPausedSignal>().Dispatch(paused);
            }
            // Saves the state so the next call can tell a resume from a pause.
            isPaused = paused;
        }
    }
}
