using System;
using System.Collections;
using UnityEngine;

namespace com.elroria.actionRTS.utils.services
{
    /// <summary>
    /// Lets code that is not a MonoBehaviour start and stop Unity coroutines.
    /// </summary>
    public interface IRoutineRunner
    {
        Coroutine StartCoroutine(IEnumerator method);

        void StopCoroutine(Coroutine method);

        /// <summary>
        /// Invokes an action after an optional time delay.
        /// </summary>
        /// <param name="method">The action to execute</param>
        /// <param name="time">How long to wait before executing</param>
        /// <returns></returns>
        Coroutine Invoke(Action method, float time = 0);

        /// <summary>
        /// Invokes an action with one parameter after an optional time delay.
        /// </summary>
        /// <param name="method">The action to execute</param>
        /// <param name="param">param one to hand to the action</param>
        /// <param name="time">How long to wait before executing</param>
        /// <returns></returns>
        Coroutine Invoke<T>(Action<T> method, T param, float time = 0);
    }
}
