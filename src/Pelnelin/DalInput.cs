/*
 * Helpers that treat touch 0 on mobile, or the left mouse button elsewhere, as a single finger.
 * They also check whether the pointer is over UI, so that presses on UI can be ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;


namespace Pelnelin
{
	public static class DalInput
	{
		public static bool IsOnUI(int fingerId = -1)
		{
			if (EventSystem.current != null)
			{
				// -1 selects the default pointer overload used for the mouse; a touch passes its
				// finger id.
				if (fingerId == -1)
				{
					return EventSystem.current.IsPointerOverGameObject();
				}
				else
				{
					return EventSystem.current.IsPointerOverGameObject(fingerId);
				}
			}
			else
			{
				return false;
			}
		}

		public static bool IsFingerDown()
		{
			if (Application.isMobilePlatform) //Touch
			{
				// Presses that begin over UI are not reported, while releases in IsFingerUp are
				// reported either way.
				if (IsOnUI(0) == false && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) //Touch Began
				{
					return true;
				}
				return false;
			}
			else
			{
				if (IsOnUI() == false && Input.GetMouseButtonDown(0))
				{
					return true;
				}

				return false;
			}
		}

		public static bool IsFingerUp()
		{
			if (Application.isMobilePlatform) //Touch
			{
				if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) //Touch Ended
				{
					return true;
				}
				return false;
			}
			else
			{
				return Input.GetMouseButtonUp(0);
			}
		}

		public static Vector2 FingerScreenPos()
		{
			if (Application.isMobilePlatform) //Touch
			{
				if (Input.touchCount > 0)
				{
					return Input.GetTouch(0).position;
				}
				// Zero when no finger is touching; the desktop branch converts the mouse position
				// and drops its z.
				return Vector2.zero;
			}
			else
			{
				return Input.mousePosition;
			}
		}
	}
}
