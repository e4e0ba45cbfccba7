/*
 * Registers gesture callbacks keyed by action set and touch type, with a settable state, clearing,
 * dirty marking and disposal.
 */
using com.elroria.actionRTS.input.enums;
using System;

namespace com.elroria.actionRTS.input
{
	public interface IInputManager
	{
		InputManagerState State { get; set; }
		void AddAction(ActionSet actionSet, Touches touch, Action<Gesture> action);
		void Clear ();
		void SetDirty();
		/// <summary>
		/// Takes the same three arguments as AddAction.
		/// </summary>
		void RemoveAction(ActionSet actionSet, Touches touch, Action<Gesture> action);
		void Dispose ();
	}
}
