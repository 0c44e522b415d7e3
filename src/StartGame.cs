/*
 * Spawns the game manager prefab on Awake and names the copy after the prefab. When no prefab is
 * assigned, it only logs a message.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
	private float time;

	private bool isLoad;
	/// <summary>
	/// 游戏管理器预设体
	/// </summary>
	public GameObject GameManagerPrefab;

	public int interval = 5;

	void Awake ()
	{
		if ( GameManagerPrefab!=null) {
			//实例化管理器
			GameObject instance = GameObject.Instantiate (GameManagerPrefab);
			//修改预设体名称
			instance.name = GameManagerPrefab.name;			
		} else {
			Debug.Log("游戏管理器对象为空");
		}

		
	}



	void Start () {

	}
}
