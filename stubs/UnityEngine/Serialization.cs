// Stand-in for Unity's UnityEngine.Serialization (the engine is not on this machine): only the
// namespace is needed (Player.2.cs names it); the attribute is the one it holds in Unity.
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) => this.oldName = oldName;

        public string oldName { get; }
    }
}
