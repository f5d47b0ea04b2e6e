/*
 * At Awake, logs a comparison of an unset vector's x and y, then logs x.
 */
using UnityEngine;

public class Test: MonoBehaviour
{
	Vector2 asd;
   void Awake()
   {
     var b = asd.x > asd.y;
     Debug.Log(b);
	 Debug.Log(asd.x);
   }
}
