/*
 * Shows loading progress in two halves. First, Update advances a count by one percent per frame up
 * to a cap (25, raised to 50 by SetPreLoadPer) until SetPreLoadComplete stops it. Then
 * SetLoadingProgress maps a 0..1 timer onto 50%..100%. Start passes this object to
 * LoadInGameScene.
 */
using UnityEngine;

public class LFLoadingScene : MonoBehaviour
{
    private const int PreLoadingPercent = 50;
    private UIProgressBar loadingProgressBar;
    private UILabel loadingLabel;
    private int curPreLoadingCount;
    private int maxPreLoadingPercent;
    private bool preLoadComplete;

    private readonly int SceneLoadingPercent = 50;
    private readonly float SceneLoadingRatio = 0.5f;

    private void Awake()
    {
        // ProgressBar and its Label child are looked up by name.
        loadingProgressBar = transform.Find("ProgressBar").GetComponent<UIProgressBar>();
        loadingLabel = loadingProgressBar.transform.Find("Label").GetComponent<UILabel>();

        if (null == PhotonObjectPoolManager.instance)
        {
            var gameObject = new GameObject { name = "PhotonPoolManager" };
            gameObject.GetOrAddComponent<PhotonObjectPoolManager>();
            DontDestroyOnLoad(gameObject);
        }
        LFGameManager.Resource.ChangeFont();
    }

    // Use this for initialization
    private void Start()
    {
        Screen.orientation = ScreenOrientation.Landscape;

        maxPreLoadingPercent = 25;
        preLoadComplete = false;
        LFGameManager.Instance.LoadingManager.LoadInGameScene(this);
    }

    private void Update()
    {
        if (!preLoadComplete)
        {
            UpdateLoadingCount();
        }
    }

    public void UpdateLoadingCount()
    {
        if (curPreLoadingCount < maxPreLoadingPercent)
        {
            curPreLoadingCount++;
        }
        // Example: a count of 25 gives a bar value of 0.25 and the label 25%.
        loadingProgressBar.value = curPreLoadingCount * 0.01f;
        loadingLabel.text = string.Format("{0}%", Mathf.RoundToInt(loadingProgressBar.value * 100));
    }

    public void SetPreLoadPer(int per)
    {
        // Raises the cap to PreLoadingPercent, so the count can climb from 25 up to 50.
        maxPreLoadingPercent = PreLoadingPercent;
    }

    public void SetPreLoadComplete(bool complete)
    {
        preLoadComplete = complete;
    }

    public float SetLoadingProgress(float timer)
    {
        // Mathf.Lerp clamps timer to 0..1, so the bar spans 0.5 to 1.0; a timer of 0.4 gives 0.2 +
        // 0.5 = 0.7 and the label 70%.
        loadingProgressBar.value = Mathf.Lerp(0.0f, SceneLoadingPercent * 0.01f, timer) + SceneLoadingRatio;
        loadingLabel.text = string.Format("{0}%", Mathf.RoundToInt(loadingProgressBar.value * 100));
        return loadingProgressBar.value;
    }
}
