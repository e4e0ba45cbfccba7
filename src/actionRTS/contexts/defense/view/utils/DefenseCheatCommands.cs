using System.Linq;

using Opencoding.CommandHandlerSystem;

using UnityEngine;

using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;

using com.elroria.actionRTS.contexts.defense.startup;
using com.elroria.actionRTS.contexts.defense.view.signals.logic;
using com.elroria.actionRTS.contexts.defense.view.signals.network;

namespace com.elroria.actionRTS.contexts.defense.view.utils
{
	/// <summary>
	/// Defense cheat commands.
	/// </summary>
	public class DefenseCheatCommands
	{
		/// <summary>
		/// The strange context.
		/// </summary>
		private static MVCSContext strangeContext = null;

		/// <summary>
		/// The strange context.
		/// </summary>
		public static MVCSContext StrangeContext
		{
			// The context is looked up lazily by GameObject name and cached; while the object does
			// not exist this returns null and the lookup is tried again next time.
			get
			{
				if (strangeContext == null)
				{
					GameObject defenseContext = GameObject.Find("DefenseContext");
					if (defenseContext != null)
					{
						DefenseContextEntryPoint contextEntryPoint = defenseContext.GetComponent<DefenseContextEntryPoint>();
						// This assumes the found object carries a DefenseContextEntryPoint, and
						// stays null if its context is not an MVCSContext.
						strangeContext = contextEntryPoint.context as MVCSContext;
					}
				}

				return strangeContext;
			}
		}

		/// <summary>
		/// The strange injection binder.
		/// </summary>
		private static IInjectionBinder strangeBinder = null;

		/// <summary>
		/// The strange injection binder.
		/// </summary>
		public static IInjectionBinder StrangeBinder
		{
			get
			{
				// A null result is not cached, so the binder is looked up again once the context
				// exists.
				if (strangeBinder == null && StrangeContext != null)
				{
					strangeBinder = StrangeContext.injectionBinder;
				}

				return strangeBinder;
			}
		}

		/// <summary>
		/// Registers the defense cheat commands to the command handler system.
		/// </summary>
		public static void Register()
		{
			// Registers every CommandHandler-attributed static method of this class with the
			// console.
			CommandHandlers.RegisterCommandHandlers(typeof(DefenseCheatCommands));
		}

		/// <summary>
		/// Unregisters the defense cheat commands from the command handler system.
		/// </summary>
		public static void Unregister()
		{
			CommandHandlers.UnregisterCommandHandlers(typeof(DefenseCheatCommands));
		}

		/// <summary>
		/// Triggers the Auto-Layout feature.
		/// </summary>
		[CommandHandler(Description = "Triggers the Auto-Layout feature")]
		public static void AutoLayout()
		{
			// If the defense context is not loaded, the command does nothing.
			if (StrangeBinder != null)
			{
				PerformAutoLayoutSignal signal = StrangeBinder.GetInstance<PerformAutoLayoutSignal>();
				signal.Dispatch();
			}
		}

		/// <summary>
		/// Tries to save the current layout.
		/// </summary>
		[CommandHandler(Description = "Tries to save the current layout")]
		public static void SaveLayout()
		{
			if (StrangeBinder != null)
			{
				SaveCurrentLayoutSignal signal = StrangeBinder.GetInstance<SaveCurrentLayoutSignal>();
				signal.Dispatch();
			}
		}
	}
}
