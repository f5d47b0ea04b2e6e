/*
 * Empty MonoBehaviour component with no fields or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Pelnelin
{
	public class DaImageAnimation : MonoBehaviour
	{
	}
}
