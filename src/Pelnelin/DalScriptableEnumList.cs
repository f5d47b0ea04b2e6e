using UnityEngine;

/// <summary>
/// A fixed list of values kept on a Resources prefab; subclasses give names to its entries. In the
/// global namespace so the lists can name it without using Pelnelin.
/// </summary>
public class DalScriptableEnumList<T> : MonoBehaviour
{
	public T[] values;
}
