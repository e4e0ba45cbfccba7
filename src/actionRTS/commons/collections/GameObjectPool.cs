using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.actionRTS.commons.collections
{
	/// <summary>
	/// Pool for returning usable components alongside with retrieval.
	/// It will instantiate component if there are not enough.
	/// Items are taken from component configured in <see cref="Template"/>.
	/// If prefab was deleted production is impossible and it will return null.
	/// Items are placed as child of configured <see cref="Parent"/>. It will default to prefab's original parent if not set.
	/// </summary>
	[Serializable]
	public class GameObjectPool
	{
		/// <summary>
		/// When null, Parent falls back to the template's own parent.
		/// </summary>
		[SerializeField, Tooltip("Container the items are parented under")]
		private Transform parent;

		[SerializeField, Tooltip("Template to create an item from")]
		private GameObject template;

		/// <summary>
		/// Pool of pre-created but unused/returned items of associated instances
		/// </summary>
		[NonSerialized]
		private readonly Stack<GameObject> pool = new Stack<GameObject>();

		/// <summary>
		/// The collection of items that are currently being used.
		/// </summary>
		private readonly List<GameObject> usedItems = new List<GameObject>();

		public Transform Parent
		{
			// Parent uses the C# ?? operator, which skips Unity's destroyed-object check, so a
			// destroyed but non-null parent is still returned.
			get { return parent?? (template != null ? template.transform.parent : null); }
		}

		public GameObject Template
		{
			get { return template; }
		}


		/// <summary>
		/// Destroy all instances hold by the pool. It will not return used items!
		/// </summary>
		public void Clear()
		{
			while (pool.Count > 0)
			{
				GameObject item = pool.Pop();
				if (item != null)
				{
					UnityEngine.Object.Destroy(item);
				}
			}
		}

		/// <summary>
		/// Get an item from collection, set it active and return it.
		/// Item will be instantiated if the collection is empty.
		/// </summary>
		/// <returns>An item.</returns>
		public GameObject Get()
		{
			GameObject item = null;

			// pop first non-null item
			while (pool.Count > 0)
			{
				GameObject currentItem = pool.Pop();
				if (currentItem != null)
				{
					item = currentItem;
					break;
				}
			}

			if (item == null)
			{
				item = Instantiate();
			}

			if (item != null)
			{
				item.SetActive(true);
                // Moving the item to the last sibling places reused items after existing ones in
                // the hierarchy order, for example in UI layouts.
                item.transform.SetAsLastSibling();
				usedItems.Add(item);
			}

			return item;
		}

		/// <summary>
		/// See <see cref="Get"/>
		/// </summary>
		/// <typeparam name="T">Component type of created item</typeparam>
		public T Get<T>() where T : Component
		{
			GameObject item = Get();
			return item != null ? item.GetComponent<T>() : null;
		}

		/// <summary>
		/// Yields the components of all items pulled out of the pool.
		/// Only return items created with <see cref="Get"/>; items created with <see cref="Instantiate"/> will be skipped.
		/// </summary>
		/// <returns>Collection of type <typeparamref name="T"/> components</returns>
		public IEnumerable<T> GetUsedItems<T>() where T : Component
		{
			foreach (GameObject usedItem in usedItems)
			{
				// Items lacking the component are skipped, and destroyed items would throw here,
				// so items should be returned before they are destroyed.
				T component = usedItem.GetComponent<T>();
				if (component == null)
				{
					continue;
				}

				yield return component;
			}
		}

		/// <summary>
		/// Return item to collection. If the item was not created with <see cref="Get"/> you will receive warning.
		/// </summary>
		/// <param name="item">The object to return</param>
		public void Return(GameObject item)
		{
			if (item == null)
			{
				return;
			}

			// Only items handed out by Get are accepted, which prevents the same object being
			// pushed into the pool twice.
			if (!usedItems.Remove(item))
			{
				Debug.LogWarning("Item should be returned which wasn't created by pool: " + item, item);
				return;
			}

			ReturnToPool(item);
		}

		/// <summary>
		/// Return all used items to collection
		/// </summary>
		public void ReturnAll()
		{
			// ReturnToPool does not touch usedItems, so it is safe to iterate here and clear the
			// list afterwards.
			for (int i = 0; i < usedItems.Count; i++)
			{
				GameObject item = usedItems[i];
				if (item != null)
				{
					ReturnToPool(item);
				}
			}
			usedItems.Clear();
		}

		public void SetParent(Transform transform)
		{
			parent = transform;
		}

		public void SetTemplate(GameObject prefab)
		{
			template = prefab;
		}

		/// <summary>
		/// Instantiate a new item
		/// </summary>
		private GameObject Instantiate()
		{
			if (template == null)
			{
				return null;
			}

			GameObject item = UnityEngine.Object.Instantiate(template);

			if (item != null)
			{
				item.transform.SetParent(Parent, false);
				item.gameObject.SetActive(true);
			}

			return item;
		}

		/// <summary>
		/// Sets item inactive and moves it to pool and under pool parent
		/// </summary>
		/// <param name="item"></param>
		private void ReturnToPool(GameObject item)
		{
			// Deactivating the item before reparenting avoids running layout or enable logic under
			// the new parent.
			item.SetActive(false);
			item.transform.SetParent(Parent, false);
			pool.Push(item);
        }
	}
}
