/*
 * Singleton that, after each frame's updates, finds a GameUIController and disables its Canvas,
 * keeping that UI hidden.
 */
using Pelnelin;
using UnityEngine;

[UnitySingleton(UnitySingletonAttribute.Type.CreateOnNewGameObject)]
public class HideUIPermanent : UnitySingleton<HideUIPermanent>
{
	private void LateUpdate()
	{
		GameUIController ui = FindObjectOfType<GameUIController>();

		if (ui != null)
		{
			ui.GetComponent<Canvas>().enabled = false;
		}
	}
}
