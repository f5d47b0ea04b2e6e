// Stand-in for Unity's UnityEngine.Serialization (the engine is not on this machine): only the
// namespace is needed (Player.Hook.cs names it, nothing in it is called), and an empty declaration makes it.
namespace UnityEngine.Serialization
{
}
