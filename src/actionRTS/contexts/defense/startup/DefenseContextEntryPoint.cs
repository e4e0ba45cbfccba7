using strange.extensions.context.impl;

namespace com.elroria.actionRTS.contexts.defense.startup
{
    /// <summary>
    /// Scene entry point of the defense editor: builds the context in Awake (before any Start)
    /// and starts it in Start.
    /// </summary>
    public class DefenseContextEntryPoint : ContextView
    {
        public static DefenseContextEntryPoint Instance { get; private set; }

        public void Awake()
        {
            Instance = this;
            context = new DefenseContext(this, true);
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
