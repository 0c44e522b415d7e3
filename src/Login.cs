/*
 * Sets up the login screen. Awake finds the two uGUI buttons, wires their handlers and shows each
 * one only if its login mode is enabled in SDKConroller. When neither mode is enabled, Start marks
 * login as done and sets the camera background colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class Login : MonoBehaviour
{
    /// <summary>
    /// WiFi 登录
    /// </summary>
    private Button _btnLogin;
    /// <summary>
    /// FB登录
    /// </summary>
    private Button _btnFacebook;

    void Awake()
    {
        _btnLogin = transform.Find("Canvas/ButtonLogin").GetComponent<Button>();
        _btnLogin.onClick.AddListener(OnBtnLoginClick);
        _btnLogin.gameObject.SetActive(SDKConroller.UseWifiLogin);

        _btnFacebook = transform.Find("Canvas/ButtonFaceBookLogin").GetComponent<Button>();
        _btnFacebook.onClick.AddListener(OnBtnFacebookClick);
        _btnFacebook.gameObject.SetActive(SDKConroller.UseFBLogin);
    }

    void Start()
    {
        if (!SDKConroller.UseWifiLogin && !SDKConroller.UseFBLogin)
        {
            GameMgr.IsLoginSuccess = true;
            GameObject.Find("Camera").GetComponent<Camera>().backgroundColor = new Color(0.2117647f, 0.2117647f, 0.2117647f, 1f);
        }
    }

    /// <summary>
    /// WiFi 登录
    /// </summary>
    private void OnBtnLoginClick()
    {
        // The hall scene loads only when the SDK invokes the callback passed to Login.
        SDKConroller.Instance.Login(GoToHallScene);
    }

    private void GoToHallScene()
    {
        SceneMgr.Instance.LoadSceneAsync(E_SceneType.Hall);
    }

    /// <summary>
    /// FB 登录
    /// </summary>
    private void OnBtnFacebookClick()
    {
    }

    private void OnInitSuccessCallBack()
    {
    }
}
