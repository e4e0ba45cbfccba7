/*
 * Two compatibility targets; ARIEL is value 0 and so the default.
 */
namespace Core
{
	public enum ModuleCompatibility
	{
		ARIEL,
		BAMBI
	}
}
