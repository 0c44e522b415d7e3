/*
 * Splash step: three seconds after the scene starts, it loads the hall scene asynchronously
 * through SceneMgr.
 */
using UnityEngine;
using System.Collections;

public class GotoHall : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(ChangeScene(3f));
    }

    public IEnumerator ChangeScene(float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneMgr.Instance.LoadSceneAsync(E_SceneType.Hall);
    }
}
