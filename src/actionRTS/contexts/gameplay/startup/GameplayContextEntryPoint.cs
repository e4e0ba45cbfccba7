using strange.extensions.context.impl;

namespace com.elroria.actionRTS.contexts.gameplay.startup
{
    /// <summary>
    /// The object of the battle scene that creates and starts the gameplay context. Instance is
    /// set while a battle scene is loaded, null otherwise.
    /// </summary>
    public class GameplayContextEntryPoint : ContextView
    {
        public static GameplayContextEntryPoint Instance { get; private set; }

        public void Awake()
        {
            Instance = this;
            context = new GameplayContext(this, true);
        }

        public void Start()
        {
            context.Start();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
