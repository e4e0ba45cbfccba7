/*
 * Keeps installed modules in install order, each with its type and a resolved flag, all sharing
 * one DependencyContainer. Installing creates the module and calls Initialize so it can map its
 * services. Resolving later calls ResolveModuleDependencies once per entry, and only after that
 * does the module receive Update and pause calls. Uninstall and OnDestroy unmap and destroy
 * modules, the latter for all of them in reverse order.
 */
using System;
using System.Collections.Generic;
using Core.Attributes;
using Core.Commons.Modularity;

namespace Core.Modularity
{
	/// <summary>
	/// Installs modules (each maps its services at once), resolves their dependencies on
	/// InitializeModule/InitializeAll, and forwards the engine calls to the resolved ones.
	/// </summary>
	public class ModuleManager : IModuleManager, IModuleUnityCalls
	{
		/// <summary>
		/// Type and module Name together identify an entry, so one class can be installed twice
		/// under different names.
		/// </summary>
		private class Entry
		{
			public Type Type;
			public ICoreModule Module;
			public bool Resolved;
		}

		private readonly List<Entry> entries = new List<Entry>();

		public ModuleManager()
		{
			Container = new DependencyContainer();
		}

		public DependencyContainer Container { get; private set; }

		/// <summary>
		/// True when every module is resolved and every module that reports readiness is ready.
		/// </summary>
		public bool IsReady
		{
			get
			{
				foreach (Entry entry in entries)
				{
					if (!entry.Resolved)
						return false;
					IModuleReadiness readiness = entry.Module as IModuleReadiness;
					// A module that does not implement IModuleReadiness counts as ready once it is
					// resolved.
					if (readiness != null && !readiness.IsReady)
						return false;
				}
				return true;
			}
		}

		public bool HasUnresolvedModules
		{
			get { return entries.Exists(e => !e.Resolved); }
		}

		public T Install<T>() where T : ICoreModule
		{
			return Install<T>(CoreModuleAttribute.NameOf(typeof(T)));
		}

		public T Install<T>(object moduleName) where T : ICoreModule
		{
			Entry existing = Find(typeof(T), moduleName);
			// Installing the same type and name again returns the existing module without a second
			// Initialize.
			if (existing != null)
				return (T)existing.Module;

			// Needs a public parameterless constructor.
			T module = Activator.CreateInstance<T>();
			module.Name = moduleName;
			entries.Add(new Entry { Type = typeof(T), Module = module });
			module.Initialize(Container);
			return module;
		}

		public void Uninstall<T>() where T : ICoreModule
		{
			Uninstall<T>(CoreModuleAttribute.NameOf(typeof(T)));
		}

		public void Uninstall<T>(object moduleName) where T : ICoreModule
		{
			Entry entry = Find(typeof(T), moduleName);
			if (entry == null)
				return;
			// The entry is removed before teardown, so the frame loops no longer reach the module.
			entries.Remove(entry);
			entry.Module.UnInitialize(Container);
			entry.Module.OnDestroy();
		}

		public void InitializeModule<T>() where T : ICoreModule
		{
			InitializeModule<T>(CoreModuleAttribute.NameOf(typeof(T)));
		}

		public void InitializeModule<T>(object moduleName) where T : ICoreModule
		{
			Entry entry = Find(typeof(T), moduleName);
			if (entry != null)
				Resolve(entry);
		}

		public void InitializeAll()
		{
			// Loops over a copy, so modules installed during this pass wait for a later one.
			foreach (Entry entry in entries.ToArray())
				Resolve(entry);
		}

		public void Update()
		{
			foreach (Entry entry in entries.ToArray())
				if (entry.Resolved)
					entry.Module.Update();
		}

		public void OnApplicationPause(bool pauseStatus)
		{
			foreach (Entry entry in entries.ToArray())
				if (entry.Resolved)
					entry.Module.OnApplicationPause(pauseStatus);
		}

		/// <summary>
		/// Tears every module down in reverse install order.
		/// </summary>
		public void OnDestroy()
		{
			// Tears down every entry, resolved or not.
			for (int i = entries.Count - 1; i >= 0; i--)
			{
				entries[i].Module.UnInitialize(Container);
				entries[i].Module.OnDestroy();
			}
			entries.Clear();
		}

		private void Resolve(Entry entry)
		{
			if (entry.Resolved)
				return;
			// The flag is set before the call, so resolution triggered again from inside
			// ResolveModuleDependencies does not resolve the module twice.
			entry.Resolved = true;
			entry.Module.ResolveModuleDependencies(Container);
		}

		private Entry Find(Type type, object moduleName)
		{
			// Names are compared with object.Equals, so equal strings match, and null matches
			// null.
			return entries.Find(e => e.Type == type && Equals(e.Module.Name, moduleName));
		}
	}
}
