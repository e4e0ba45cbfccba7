/*
 * Input manager modes; Disabled is 0 and therefore the default state.
 */
namespace com.elroria.actionRTS.input.enums
{
	public enum InputManagerState
	{
		Disabled,
		CameraOnly,
		PlayerDefault
	}
}
