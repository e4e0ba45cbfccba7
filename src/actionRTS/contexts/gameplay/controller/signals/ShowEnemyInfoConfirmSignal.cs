/*
 * StrangeIoC signal whose single argument is a WeaponShadowingVO.
 */
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals
{
	public class ShowEnemyInfoConfirmSignal : Signal<WeaponShadowingVO>
	{}
}
