/*
 * Popup canvas that animates its container in when it starts and out before it destroys itself.
 * Awake wires every close button to Remove and applies the sorting order. Start, run as a
 * coroutine, plays the in-animation. Remove disables the close buttons, plays the same animation
 * reversed, destroys the object and then calls the optional callback. Easing comes from DalEasing,
 * and timing from DalCoroutines.PlayAnimationLoop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Pelnelin
{
	[RequireComponent(typeof(Canvas))]
	public class DalPopup : MonoBehaviour
	{
		[SerializeField]
		private Button[] closeButtons;

		[SerializeField]
		private RectTransform container;

		[SerializeField]
		private AnimationType animationType;

		[SerializeField]
		private int sortingOrder = 1;

		[SerializeField]
		private float animationInDuration = 0.2f;

		[SerializeField]
		private float animationOutDuration = 0.2f;

		[SerializeField]
		private DalEasing.Ease animationEase = DalEasing.Ease.SmoothStart2;

		private Canvas canvas;

		public enum AnimationType
		{
			SlideFromLeft,
			SlideFromRight,
			SlideFromBottom,
			SlideFromTop,
			Scale
		}

		/// <summary>
		/// Counts enabled popups across all instances. It rises in OnEnable and falls in OnDisable,
		/// which also runs when the object is destroyed.
		/// </summary>
		public static int ActivePopupNumber { get; private set; }

		private void Awake()
		{
			for (int i = 0; i < closeButtons.Length; i++)
			{
				closeButtons[i].onClick.AddListener(OnCloseButtonClicked);
			}
			canvas = GetComponent<Canvas>();
			canvas.sortingOrder = this.sortingOrder;
		}

		private IEnumerator Start()
		{
			yield return PlayAnimation(animationType, animationInDuration);
		}

		private IEnumerator PlayAnimation(AnimationType type, float duration, bool reverse = false)
		{
			DalEasing.Function easingFunc = DalEasing.GetEasingFunction(animationEase);

			if (type == AnimationType.SlideFromLeft || type == AnimationType.SlideFromRight || type == AnimationType.SlideFromTop || type == AnimationType.SlideFromBottom)
			{
				Vector2 canvasSize = canvas.GetComponent<RectTransform>().sizeDelta;

				// The container's current position is its rest position: slide-ins end here and
				// slide-outs start here.
				Vector2 defaultPos = container.anchoredPosition;

				Vector2 animStartPos = defaultPos;
				Vector2 animEndPos = defaultPos;

				if (type == AnimationType.SlideFromLeft)
				{
					// Starts one canvas width off to the left: on a canvas 1080 wide, x is -1080
					// and y is unchanged.
					animStartPos = new Vector2(-canvasSize.x, defaultPos.y);
				}
				else if (type == AnimationType.SlideFromRight)
				{
					animStartPos = new Vector2(canvasSize.x, defaultPos.y);
				}
				else if (type == AnimationType.SlideFromTop)
				{
					animStartPos = new Vector2(defaultPos.x, canvasSize.y);
				}
				else if (type == AnimationType.SlideFromBottom)
				{
					animStartPos = new Vector2(defaultPos.x, -canvasSize.y);
				}

				// Reversing swaps the ends, so the popup slides from its rest position back off
				// screen.
				if (reverse)
				{
					var temp = animStartPos;
					animStartPos = animEndPos;
					animEndPos = temp;
				}

				container.anchoredPosition = animStartPos;

				// PlayAnimationLoop ends with a normalized time of 1, so the container stops
				// exactly on the end position.
				yield return DalCoroutines.PlayAnimationLoop(duration, (nTime) =>
				{
					container.anchoredPosition = DalEasing.Interpolate(animStartPos, animEndPos, nTime, easingFunc);
					return true;
				});
			}
			else if (animationType == AnimationType.Scale)
			{
				// Scales from nothing up to full size, or the reverse when the popup is removed.
				Vector3 startScale = Vector3.zero;
				Vector3 endScale = Vector3.one;

				if (reverse)
				{
					startScale = Vector3.one;
					endScale = Vector3.zero;
				}

				yield return DalCoroutines.PlayAnimationLoop(duration, (nTime) =>
				{
					container.localScale = DalEasing.Interpolate(startScale, endScale, nTime, easingFunc);
					return true;
				});
			}
		}

		private void OnCloseButtonClicked()
		{
			Remove(null);
		}

		public void Remove(System.Action onComplete = null)
		{
			//Disable close button
			for (int i = 0; i < this.closeButtons.Length; i++)
			{
				// Turning off the Button components stops further clicks from starting a second
				// removal.
				this.closeButtons[i].enabled = false;
			}

			StartCoroutine(CRemove(() =>
			{
				// Destroy takes effect at the end of the frame, so onComplete still runs while the
				// object exists.
				Destroy(gameObject);
				if (onComplete != null)
				{
					onComplete();
				}
			}));
		}

		private IEnumerator CRemove(System.Action onComplete)
		{
			yield return PlayAnimation(animationType, animationOutDuration, true);
			onComplete();
		}

		private void OnEnable()
		{
			ActivePopupNumber++;
		}

		private void OnDisable()
		{
			ActivePopupNumber--;
		}
	}
}
