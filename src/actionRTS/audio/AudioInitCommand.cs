using com.elroria.actionRTS.contexts.main.services;
using strange.extensions.command.impl;
using UnityEngine;

namespace com.elroria.actionRTS.audio
{
    /// <summary>
    /// Startup step that creates the AudioManager on its own object (kept across scenes) and
    /// applies the player's stored music and sound settings.
    /// </summary>
    public class AudioInitCommand : Command
    {
        [Inject]
        public IUserPrefsService UserPrefsService { get; set; }

        public override void Execute()
        {
            AudioManager manager = AudioManager.Instance;
            if (manager == null)
            {
                GameObject go = new GameObject("AudioManager");
                Object.DontDestroyOnLoad(go);
                manager = go.AddComponent<AudioManager>();
            }

            manager.Init();
            manager.MuteMusic(UserPrefsService.IsMusicOff);
            manager.MuteSoundEffects(UserPrefsService.IsSoundOff);
        }
    }
}
