// Callers name the facade both as Core.Modularity.Modularity (with "using Core.Modularity;")
// and as plain Modularity next to "using Core;"; this alias serves the latter.
global using Modularity = Core.Modularity.Modularity;

using System;
using System.Collections.Generic;
using Core.Commons.Modularity;
using UnityEngine;

namespace Core.Modularity
{
	/// <summary>
	/// Entry point of the core library's module system. InstallModule creates a module and lets
	/// it map its services; on the next engine frame the modules installed so far resolve their
	/// dependencies on each other, and once all of them report ready, Initialized turns true and
	/// the ready callbacks run (each once). Module Update/pause/destroy hooks are driven by a
	/// hidden GameObject, so the engine's update loop runs the modules.
	/// </summary>
	public static class Modularity
	{
		private static ModuleManager manager;
		private static GameObject host;
		private static readonly List<Action> readyCallbacks = new List<Action>();

		public static bool Initialized { get; private set; }

		public static IModuleManager Manager
		{
			get { return EnsureManager(); }
		}

		public static T InstallModule<T>() where T : ICoreModule
		{
			T module = EnsureManager().Install<T>();
			Initialized = false;
			return module;
		}

		/// <summary>
		/// Returns the service a module mapped under T, or default(T) when none is installed.
		/// </summary>
		public static T GetService<T>()
		{
			return manager == null ? default(T) : manager.Container.Get<T>();
		}

		/// <summary>
		/// Runs the callback once the installed modules are ready: at once when they already are,
		/// otherwise on the engine frame where they become ready.
		/// </summary>
		public static void AddOnReadyCallback(Action callback)
		{
			if (callback == null)
				return;
			if (Initialized)
			{
				callback();
				return;
			}
			EnsureManager();
			readyCallbacks.Add(callback);
		}

		private static ModuleManager EnsureManager()
		{
			if (manager == null)
				manager = new ModuleManager();
			if (!host)
			{
				host = new GameObject("CoreModules");
				host.hideFlags = HideFlags.HideAndDontSave;
				UnityEngine.Object.DontDestroyOnLoad(host);
				host.AddComponent<ModularityUpdater>();
			}
			return manager;
		}

		internal static void Tick()
		{
			if (manager == null)
				return;
			if (manager.HasUnresolvedModules)
				manager.InitializeAll();
			if (!Initialized && manager.IsReady)
			{
				Initialized = true;
				Action[] callbacks = readyCallbacks.ToArray();
				readyCallbacks.Clear();
				foreach (Action callback in callbacks)
					callback();
			}
			manager.Update();
		}

		internal static void Pause(bool pauseStatus)
		{
			if (manager != null)
				manager.OnApplicationPause(pauseStatus);
		}

		internal static void Shutdown()
		{
			if (manager == null)
				return;
			manager.OnDestroy();
			manager = null;
			Initialized = false;
		}
	}

	/// <summary>
	/// Hidden component that hands the engine's frame, pause and destroy calls to Modularity.
	/// </summary>
	internal class ModularityUpdater : MonoBehaviour
	{
		private void Update()
		{
			Modularity.Tick();
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			Modularity.Pause(pauseStatus);
		}

		private void OnDestroy()
		{
			Modularity.Shutdown();
		}
	}
}
