// Stand-in for Unity's UnityEngine.Serialization (the engine is not on this machine): only the
// namespace is needed (Player.2.cs names it, nothing in it is called); a namespace needs a type to exist.
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
    }
}
