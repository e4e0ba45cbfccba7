/*
 * Per-frame update, destroy and application-pause callbacks, the same three members that
 * ICoreModule declares.
 */
namespace Core.Commons.Modularity
{
	public interface IModuleUnityCalls
	{
		void Update();

		void OnDestroy();

		void OnApplicationPause(bool pauseStatus);
	}
}
