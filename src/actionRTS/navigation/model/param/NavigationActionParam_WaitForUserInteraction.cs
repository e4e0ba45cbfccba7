/*
 * Describes a wait-for-user-interaction step by an interaction kind, a target object and a
 * UnityEngine Rect, with Type fixed at WaitForUserInteraction.
 */
using com.elroria.actionRTS.navigation.enums;
using UnityEngine;

namespace com.elroria.actionRTS.navigation.model.param
{
	public class NavigationActionParam_WaitForUserInteraction : ANavigationActionParam
	{
		/// <summary>
		/// Sets UserInteractionType to Nothing up front; TargetObject stays null and
		/// InteractionSize stays an all-zero Rect until assigned.
		/// </summary>
		public NavigationActionParam_WaitForUserInteraction()
		{
			UserInteractionType = NavigationUserInteractionType.Nothing;
		}

		public NavigationUserInteractionType UserInteractionType { get; set; }
		public NavigationActionTargetObject TargetObject { get; set; }
		public Rect InteractionSize { get; set; }

		public override NavigationActionType Type { get { return NavigationActionType.WaitForUserInteraction; } }
	}
}
