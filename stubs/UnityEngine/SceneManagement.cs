// Stand-in for Unity's UnityEngine.SceneManagement namespace: plain engine for running the scripts without Unity.
// Nothing in it is called; the namespace is here for Global.cs's using line.
namespace UnityEngine.SceneManagement
{
}
