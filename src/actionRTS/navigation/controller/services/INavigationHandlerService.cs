/*
 * Manages navigation steps for tutorials, teachings and show-me flows: read or remove the current
 * step, add new steps, and remove unfinished teachings.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.navigation.model.param;

namespace com.elroria.actionRTS.navigation.controller.services
{
	public interface INavigationHandlerService
	{
		NavigationStepModel CurrentStep { get; }

		NavigationStepModel RemoveCurrentStep();

		/// <summary>
		/// Builds a step from a source and an action list; onTop defaults to false and stepID to 0.
		/// </summary>
		void AddStep(NavigationActionSource source, List<NavigationActionModel> actionsToPerform, bool onTop = false, int stepID = 0);

		/// <summary>
		/// Adds a step that is already built; index defaults to 0.
		/// </summary>
		void AddStep(NavigationStepModel step, bool onTop = false, int index = 0);

		void RemoveUnfinishedTeachings();
	}
}
