/*
 * Describes a dark-overlay step by a target object and a UnityEngine Rect; if InteractionSize is
 * never set, it stays a Rect with every field zero.
 */
using com.elroria.actionRTS.navigation.enums;
using UnityEngine;

namespace com.elroria.actionRTS.navigation.model.param
{
	public class NavigationActionParam_ShowDarkOverlay : ANavigationActionParam
	{
		public NavigationActionTargetObject TargetObject { get; set; }
		public Rect InteractionSize { get; set; }

		public override NavigationActionType Type { get { return NavigationActionType.ShowDarkOverlay; } }
	}
}
