/*
 * Creates and caches the core library's loggers in one log4net repository named "Core". On first
 * access it reuses an existing repository of that name or creates one. Each new logger takes its
 * level from CoreLoggingSettings and records that level there. The two helpers map CoreLogLevel to
 * and from log4net levels.
 */
using System;
using System.Collections.Generic;
using Core.Configurations.Vos;
using log4net;
using log4net.Core;
using log4net.Repository;

namespace Core.Logging
{
	/// <summary>
	/// Hands out the core library's loggers. They live in a log4net repository of their own
	/// ("Core"), which stays silent until LoggingModuleInstaller attaches appenders to it.
	/// </summary>
	public static class CoreLoggerFactory
	{
		public const string RepositoryName = "Core";

		private static readonly object Sync = new object();
		private static readonly Dictionary<string, CoreLogger> Loggers = new Dictionary<string, CoreLogger>();
		private static ILoggerRepository repository;

		public static ILoggerRepository Repository
		{
			get
			{
				lock (Sync)
				{
					if (repository == null)
					{
						// A repository already registered under the name is reused, and a new one
						// is created only when none exists. The result is cached for every later
						// call.
						foreach (ILoggerRepository existing in LogManager.GetAllRepositories())
							if (existing.Name == RepositoryName)
								repository = existing;
						if (repository == null)
							repository = LogManager.CreateRepository(RepositoryName);
					}
					return repository;
				}
			}
		}

		public static ICoreLogger GetLogger<T>()
		{
			return GetLogger(typeof(T).FullName);
		}

		public static ICoreLogger GetLogger(Type type)
		{
			return GetLogger(type.FullName);
		}

		public static ICoreLogger GetLogger(string id)
		{
			// Repository is fetched before the lock is taken, because its getter takes the same
			// Sync lock itself.
			ILoggerRepository repo = Repository;
			lock (Sync)
			{
				CoreLogger logger;
				// A repeated id returns the cached wrapper, so a level later set on it stays in
				// effect.
				if (!Loggers.TryGetValue(id, out logger))
				{
					CoreLoggingSettings settings = CoreLoggingSettings.Instance;
					CoreLogLevel level = settings.LevelFor(id);
					// An id with no entry gets one holding the default level, so Settings ends up
					// listing every logger created so far.
					if (!settings.Settings.ContainsKey(id))
						settings.Settings[id] = new LoggerSettingVO(level);
					logger = new CoreLogger(LogManager.GetLogger(repo.Name, id));
					// Each logger gets an explicit level, so the root level set by the installer
					// does not govern loggers already created.
					logger.Level = level;
					Loggers[id] = logger;
				}
				return logger;
			}
		}

		internal static Level ToLog4Net(CoreLogLevel level)
		{
			switch (level)
			{
				case CoreLogLevel.NONE: return Level.Off;
				case CoreLogLevel.FATAL: return Level.Fatal;
				case CoreLogLevel.ERROR: return Level.Error;
				case CoreLogLevel.WARN: return Level.Warn;
				case CoreLogLevel.INFO: return Level.Info;
				case CoreLogLevel.DEBUG: return Level.Debug;
				// Any value not listed, such as ALL, maps to Level.All, which lets every event
				// through.
				default: return Level.All;
			}
		}

		internal static CoreLogLevel FromLog4Net(Level level)
		{
			// Checks thresholds from the top, so a level between two named ones maps to the lower
			// one; for example, a level between Warn and Error becomes WARN. Null, or Off and
			// above, give NONE.
			if (level == null || level >= Level.Off) return CoreLogLevel.NONE;
			if (level >= Level.Fatal) return CoreLogLevel.FATAL;
			if (level >= Level.Error) return CoreLogLevel.ERROR;
			if (level >= Level.Warn) return CoreLogLevel.WARN;
			if (level >= Level.Info) return CoreLogLevel.INFO;
			if (level >= Level.Debug) return CoreLogLevel.DEBUG;
			return CoreLogLevel.ALL;
		}
	}
}
