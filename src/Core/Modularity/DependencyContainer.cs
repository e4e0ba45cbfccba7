using System;
using System.Collections.Generic;
using Core.Commons.Modularity;

namespace Core.Modularity
{
	/// <summary>
	/// The service registry the modules share: each module maps its services under their
	/// interface type (and an optional name) and looks up the services of other modules.
	/// A missing mapping yields default(T), so callers test for null.
	/// </summary>
	public class DependencyContainer : IDependencyMapper, IDependencyProvider, IDependencyUnmapper
	{
		private static readonly object Unnamed = new object();

		private readonly Dictionary<KeyValuePair<Type, object>, object> mappings = new Dictionary<KeyValuePair<Type, object>, object>();

		public void Map<T>(object instance)
		{
			Map<T>(instance, Unnamed);
		}

		public void Map<T>(object instance, object mappingName)
		{
			if (instance != null && !(instance is T))
				throw new ArgumentException(instance.GetType() + " is not a " + typeof(T));
			mappings[Key<T>(mappingName)] = instance;
		}

		public T Get<T>()
		{
			return Get<T>(Unnamed);
		}

		public T Get<T>(object mappingName)
		{
			object instance;
			return mappings.TryGetValue(Key<T>(mappingName), out instance) ? (T)instance : default(T);
		}

		public void Unmap<T>()
		{
			Unmap<T>(Unnamed);
		}

		public void Unmap<T>(object mappingName)
		{
			mappings.Remove(Key<T>(mappingName));
		}

		private static KeyValuePair<Type, object> Key<T>(object mappingName)
		{
			return new KeyValuePair<Type, object>(typeof(T), mappingName ?? Unnamed);
		}
	}
}
