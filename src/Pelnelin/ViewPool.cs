using System.Collections.Generic;
using UnityEngine;

namespace Pelnelin
{
	/// <summary>
	/// Reuses instances of a prefab: released views are deactivated and handed out again before any
	/// new instance is made.
	/// </summary>
	public class ViewPool<T> where T : Component
	{
		readonly GameObject prefab;
		readonly Transform parent;
		readonly Stack<T> freeViews = new Stack<T>();

		public ViewPool(GameObject prefab, Transform parent)
		{
			this.prefab = prefab;
			this.parent = parent;
		}

		/// <summary>
		/// New instances are made under parent; the view is returned active.
		/// </summary>
		public T GetView()
		{
			T view = freeViews.Count > 0 ? freeViews.Pop() : Object.Instantiate(prefab, parent).GetComponent<T>();
			view.gameObject.SetActive(true);
			return view;
		}

		public void ReleaseView(T view)
		{
			view.gameObject.SetActive(false);
			freeViews.Push(view);
		}
	}
}
