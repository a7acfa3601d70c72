// Stand-in for PUN's SceneManagerHelper (not served by a registry): the name of the scene the engine has active.
using UnityEngine.SceneManagement;

public static class SceneManagerHelper
{
	public static string ActiveSceneName
	{
		get { return SceneManager.GetActiveScene().name; }
	}
}
