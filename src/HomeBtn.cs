/*
 * Button handler that returns to the hall; it does nothing when no SceneMgr exists.
 */
using UnityEngine;

public class HomeBtn :MonoBehaviour {

    public void OnBtnHomeClick()
    {
        if (SceneMgr.Instance != null)
        {
            SceneMgr.Instance.LoadSceneAsync(E_SceneType.Hall);
        }
    }

}
