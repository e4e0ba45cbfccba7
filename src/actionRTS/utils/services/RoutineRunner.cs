using System;
using System.Collections;
using UnityEngine;

namespace com.elroria.actionRTS.utils.services
{
    /// <summary>
    /// Runs coroutines for code that is not a MonoBehaviour, on a hidden object that survives scene
    /// loads. The object is created on first use.
    /// </summary>
    public class RoutineRunner : IRoutineRunner
    {
        /// <summary>
        /// The component the coroutines run on.
        /// </summary>
        public class RoutineRunnerBehaviour : MonoBehaviour
        {
        }

        private RoutineRunnerBehaviour host;

        private RoutineRunnerBehaviour Host
        {
            get
            {
                if (host == null)
                {
                    GameObject go = new GameObject("RoutineRunner");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    host = go.AddComponent<RoutineRunnerBehaviour>();
                }

                return host;
            }
        }

        public Coroutine StartCoroutine(IEnumerator method)
        {
            return Host.StartCoroutine(method);
        }

        public void StopCoroutine(Coroutine method)
        {
            if (method != null && host != null)
            {
                host.StopCoroutine(method);
            }
        }

        public Coroutine Invoke(Action method, float time = 0)
        {
            return StartCoroutine(InvokeLater(method, time));
        }

        public Coroutine Invoke<T>(Action<T> method, T param, float time = 0)
        {
            return StartCoroutine(InvokeLater(() => method(param), time));
        }

        private static IEnumerator InvokeLater(Action method, float time)
        {
            if (time > 0)
            {
                yield return new WaitForSeconds(time);
            }
            else
            {
                // run on the next frame, like a zero-delay invoke
                yield return null;
            }

            if (method != null)
            {
                method();
            }
        }
    }
}
