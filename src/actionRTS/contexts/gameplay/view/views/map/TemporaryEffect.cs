/*
 * Destroys its GameObject once the summed frame time since Start reaches TimeToRemove seconds.
 */
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map
{
    public class TemporaryEffect : MonoBehaviour
    {
        public float TimeToRemove = 5f;

        private float elapsedTime = 0f;

        public void Start()
        {
            elapsedTime = 0f;
        }

        public void Update()
        {
            elapsedTime += Time.deltaTime;

            if (elapsedTime >= TimeToRemove)
            {
                Destroy(gameObject);
            }
        }
    }
}
