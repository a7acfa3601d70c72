using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Splash: shows the first logo, then the second, each for "during" seconds, then loads StartScene.
/// </summary>
public class LFLogoScene : MonoBehaviour
{
    public UITexture cyletixLogo;
    
    public UITexture daltetecLogo;
    public float during;

    void Start()
	{
        daltetecLogo.gameObject.SetActive(false);

        // Invoke calls by method name, so renaming CyletixLogoFinish or DALTETECLogoFinish silently
        // breaks the sequence. With during = 2 the splash lasts 4 seconds.
        Invoke("CyletixLogoFinish", during);
    }

    void CyletixLogoFinish()
	{
        cyletixLogo.gameObject.SetActive(false);
        DALTETECLogoStart();
    }
    void DALTETECLogoStart()
	{
        daltetecLogo.gameObject.SetActive(true);

        Invoke("DALTETECLogoFinish", during);
    }

    void DALTETECLogoFinish()
    {
        NextScene();
    }
    void NextScene()
    {
        SceneManager.LoadScene("StartScene");
    }

}
