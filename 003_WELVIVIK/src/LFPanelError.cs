using System;
using System.Collections;
using IO.Swagger.V2.Models;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class LFPanelError : MonoBehaviour
{
    public static LFPanelError instance;

    private const int IMAGE_WIDTH = 800;

    public GameObject root;
    public UIButton email;
    public UIButton title;
    public UIButton okay;
    public UILabel textLabel;

    private ReportInfo errorInfo = new ReportInfo();

    public static LFPanelError Show(string condition, string stacktrace)
    {
        if (instance != null)
            return null;

        Transform parent = UIRoot.list[0].transform;
        GameObject panelPrefab = Resources.Load<GameObject>("Prefabs/UI/Popup/panel_error");
        GameObject go = Instantiate(panelPrefab, parent);

        instance = go.GetComponent<LFPanelError>();
        if ((LFUserData.Instance != null) && (LFUserData.Instance.UserInfoV2 != null))
            instance.errorInfo.PcName = LFUserData.Instance.UserInfoV2.Nickname;
        instance.errorInfo.AppVersion = Application.version;
        instance.errorInfo.Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        instance.errorInfo.SceneName = SceneManager.GetActiveScene().name;
        instance.errorInfo.IP = Network.player.ipAddress;
        instance.errorInfo.DeviceName = SystemInfo.deviceModel;
        instance.errorInfo.OSVersion = SystemInfo.operatingSystem;
        instance.errorInfo.NetVersion = System.Environment.Version.ToString();
        instance.errorInfo.Language = Application.systemLanguage.ToString();
        instance.errorInfo.GraphicsMemorySize = SystemInfo.graphicsMemorySize.ToString();
        instance.errorInfo.GraphicsDeviceName = SystemInfo.graphicsDeviceName;
        instance.errorInfo.GraphicsDeviceVendor = SystemInfo.graphicsDeviceVendor;
        instance.errorInfo.graphicsDeviceVersion = SystemInfo.graphicsDeviceVersion;
        instance.errorInfo.TimeSinceStartup = Time.realtimeSinceStartup.ToString("N2") + " seconds";
        instance.errorInfo.LogString = condition;
        instance.errorInfo.CallStack = stacktrace;

        string log = JsonUtility.ToJson(instance.errorInfo);
        instance.setText(log);

        return instance;
    }

    private void Awake()
    {
        email.onClick.Add(new EventDelegate(onEmailBtn));
        title.onClick.Add(new EventDelegate(onTitleBtn));
        okay.onClick.Add(new EventDelegate(onOkayBtn));
    }

    public void Close()
    {
        Clipboard.copyTextToClipboard(textLabel.text);
        Destroy(gameObject);
        instance = null;
    }

    public void onEmailBtn()
    {
        StartCoroutine(CoSendEMail(instance.errorInfo.LogString, instance.errorInfo.CallStack, instance.errorInfo.CallStack));
    }

    public void onTitleBtn()
    {
        Close();
        SceneManager.LoadScene("StartScene");
        socket.io.MonoSingleton<LFSocketManager>.Instance.CloseSocket();
    }

    public void onOkayBtn()
    {
        Close();
    }

    public void setText(string log)
    {
        textLabel.text = log;
    }

    private IEnumerator CoSendEMail(string log, string subject, string stack)
    {
        root.SetActive(false);
        yield return new WaitForEndOfFrame();

        string json = instance.ToTable(JsonUtility.ToJson(instance.errorInfo));
        string os = "win";

#if UNITY_ANDROID
        os = "AOS";
#elif UNITY_IOS
        os = "IOS";
#endif
        subject = string.Format("[{0}]{1}", os, subject);
        if (subject.Contains("\n"))
            subject = subject.Substring(0, subject.IndexOf("\n"));

        var mail = new EMail("bug.report@mail.example", "YOUR_MAIL_PASSWORD", "bug.report@mail.example", "bug.report@mail.example");
        mail.Send(subject, json, ScreenShotToBuffer());

        Close();
    }

    private byte[] ScreenShotToBuffer()
    {
        int w = Screen.width, h = Screen.height;
        var red = new Texture2D(w, h, TextureFormat.RGB24, false);
        red.ReadPixels(new Rect(0, 0, w, h), 0, 0);
        red.Apply();

        var ratio = (float)h / (float)w;
        var sw = IMAGE_WIDTH;
        var sh = Mathf.RoundToInt(IMAGE_WIDTH * ratio);

        var shrinked = new Texture2D(sw, sh, TextureFormat.RGB24, false);
        var pix = shrinked.GetPixels();
        var x_factor = 1.0f / (float)sw;
        var y_factor = 1.0f / (float)sh;
        for (int i = 0; i < pix.Length; ++i)
        {
            pix[i] = red.GetPixelBilinear(x_factor * ((float)i % sw), y_factor * Mathf.Floor(i / sw));
        }
        shrinked.SetPixels(pix, 0);
        shrinked.Apply();

        byte[] bytes = shrinked.EncodeToJPG();
        Destroy(red);
        Destroy(shrinked);

        return bytes;
    }

    private string ToTable(string json)
    {
        string temp = json.Replace("{\"", "<table><tr><td>");
        temp = temp.Replace("\"}", "</td></tr></table>");
        temp = temp.Replace("\":\"", "</td><td>");
        temp = temp.Replace("\",\"", "</td></tr><tr><td>");
        temp = temp.Replace("\\n", "<br>");
        return temp;
    }

    private class ReportInfo
    {
        public string PcName;
        public string AppVersion;
        public string Time;
        public string SceneName;
        public string IP;
        public string DeviceName;
        public string OSVersion;
        public string NetVersion;
        public string Language;
        public string GraphicsMemorySize;
        public string GraphicsDeviceName;
        public string GraphicsDeviceVendor;
        public string graphicsDeviceVersion;
        public string TimeSinceStartup;
        public string LogString;
        public string CallStack;
    }
}
