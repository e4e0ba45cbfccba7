namespace Core
{
	/// <summary>
	/// Version of a core module: major.minor.bugfix plus the game line it was built for.
	/// </summary>
	public sealed class ModuleVersion
	{
		public ModuleVersion(int major, int minor, int bugfix, ModuleCompatibility compatibility)
		{
			Major = major;
			Minor = minor;
			Bugfix = bugfix;
			Compatibility = compatibility;
		}

		public int Major { get; private set; }

		public int Minor { get; private set; }

		public int Bugfix { get; private set; }

		public ModuleCompatibility Compatibility { get; private set; }

		public override string ToString()
		{
			return Major + "." + Minor + "." + Bugfix + " (" + Compatibility + ")";
		}
	}

	/// <summary>
	/// The shared base of the core library (module system, logging, configuration).
	/// </summary>
	public static class CommonsModule
	{
		public static readonly ModuleVersion Version = new ModuleVersion(1, 4, 0, ModuleCompatibility.BAMBI);
	}
}
