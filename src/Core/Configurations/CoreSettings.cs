namespace Core.Configurations
{
	/// <summary>
	/// Base of the per-module settings singletons (CoreNanigansSettings.Instance, ...): one
	/// lazily created instance per settings class, filled in by the game before or after the
	/// module is installed.
	/// </summary>
	public abstract class CoreSettings<T> where T : CoreSettings<T>, new()
	{
		private static readonly object Sync = new object();
		private static T instance;

		public static T Instance
		{
			get
			{
				lock (Sync)
				{
					if (instance == null)
						instance = new T();
					return instance;
				}
			}
		}
	}
}
