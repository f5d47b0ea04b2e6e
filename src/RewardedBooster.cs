/*
 * Holds references to a close button and a rewarded button, with no listeners attached.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardedBooster : MonoBehaviour
{

	public Button closeButton;
    public Button rewardedButton;
}
