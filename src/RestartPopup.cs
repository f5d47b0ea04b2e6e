/*
 * Only exposes the restart popup's three buttons; it has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestartPopup : MonoBehaviour
{
    public Button restartFromStartButton;
    public Button restartFromCheckPointButton;
    public Button closeButton;
}
