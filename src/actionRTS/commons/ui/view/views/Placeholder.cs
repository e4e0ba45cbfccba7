using UnityEngine;

namespace com.elroria.actionRTS.commons.ui.view.views
{
	/// <summary>
	/// Attach to a gameobject, set your prefab and call Init to show the prefab, or Deinit to hide it.
	/// </summary>
	public class Placeholder : MonoBehaviour
	{
		public GameObject Prefab;
		
		[SerializeField]
		protected bool ShowOnAwake;
		private GameObject instance;
		
		public void Deinit()
		{
			if (instance != null)
			{
				instance.SetActive(false);
			}
		}

		/// <summary>
		/// Returns null when no prefab was set; with a prefab, the instance already exists from
		/// Awake and is only shown here.
		/// </summary>
		public T Init<T>() where T : Component
		{
			if (instance == null)
			{
				return null;
			}

			instance.SetActive(true);
			return instance.GetComponent<T>();
		}

		private void Awake()
		{
			if (Prefab != null)
			{
				instance = Instantiate(Prefab);
				instance.SetActive(ShowOnAwake);
				// worldPositionStays false keeps the prefab's local layout under this object.
				instance.transform.SetParent(transform, false);
			}
		}
	}
}
