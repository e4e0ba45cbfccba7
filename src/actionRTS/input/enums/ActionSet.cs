/*
 * Named groups of input actions, one for camera control and one for player control.
 */
namespace com.elroria.actionRTS.input.enums
{
	public enum ActionSet 
	{
		CameraControlDefault,
		PlayerControlDefault
	}
}
