// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): a load by build index takes
// effect at the start of the next frame of the engine stand-in.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
    }
}
