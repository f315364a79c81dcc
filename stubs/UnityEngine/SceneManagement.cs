// Stand-in for Unity (UnityEngine.SceneManagement): CaseManager names the namespace and uses nothing from it;
// a namespace needs a type to exist for the compiler, so it holds Unity's SceneManager, empty.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
