/*
 * GameObject helpers: get-or-add a component, cast the transform to RectTransform, and disable the
 * Button components in the object and its children.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Pelnelin
{
	public static class GameObjectExtentions
	{
		public static T AddComponentOnce<T>(this GameObject go) where T : class
		{
			T aCom = go.GetComponent<T>();

			return aCom != null ? aCom : go.AddComponent(typeof(T)) as T;
		}

        public static RectTransform GetRectTransform(this GameObject go)
        {
            return (RectTransform)go.transform;
        }


		public static void DalDisableChildButtons(this GameObject go)
		{
			// This overload skips Buttons on inactive objects.
			Button[] buttons = go.GetComponentsInChildren<Button>();
			foreach (Button btn in buttons)
				btn.enabled = false;
		}
	}
}
