/*
 * A lazily created single instance that loads a scene by name through Unity's SceneManager, which
 * replaces the current scene.
 */
using UnityEngine.SceneManagement;

public class SceneLoaderMgr
{
	private static SceneLoaderMgr sInstance;

	public static SceneLoaderMgr getInstance()
	{
		if (sInstance == null)
		{
			sInstance = new SceneLoaderMgr();
		}
		return sInstance;
	}

	public void LoadScene(string scene_name)
	{
		SceneManager.LoadScene(scene_name);
	}
}
