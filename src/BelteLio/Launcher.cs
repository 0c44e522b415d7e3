/*
 * Boots the game: Awake spawns the game manager prefab under the prefab's own name and attaches an
 * HttpPost component, and Start, which runs after that, sets up analytics and reports a
 * platform-tagged scene. It then asks the server for a version switch, whose reply sets the ad
 * pass flag before the Hall scene loads.
 */
using UnityEngine;
using BelteLio.Analytics;

namespace BelteLio
{
	/// <summary>
	/// 启动
	/// </summary>
	public class Launcher : MonoBehaviour
	{
		HttpPost httpPost;
		public GameObject GameManagerPrefab;
		private void Awake()
		{
			if (GameManagerPrefab != null)
			{
				//实例化管理器
				GameObject instance = GameObject.Instantiate(GameManagerPrefab);
				//修改预设体名称
				instance.name = GameManagerPrefab.name;
			}
			else
			{
				Debug.Log("游戏管理器对象为空");
			}
			httpPost = transform.GetOrAddComponent<HttpPost>(string.Empty);
		}

		void Start()
		{
			UmengManager.InitUmeng();
			UmengManager.SendScene("selvador_" + UmengManager.plat);
			// The reply "0" clears the pass flag, while "1" and "2" set it; any other reply keeps
			// the Addit default and leaves the flag as it was, and every reply still loads the
			// hall.
			httpPost.GetVersionSwitch(ret =>
			{
				Debug.Log("服务器验证返回： " + ret);
				E_StartUpType startUpType = E_StartUpType.Addit;
				switch (ret)
				{
					case "0":
						startUpType = E_StartUpType.Addit;
						SELVADORAds.SetPass(false);
						break;
					case "1":
						startUpType = E_StartUpType.FirstUI;
						SELVADORAds.SetPass(true);
						break;
					case "2":
						startUpType = E_StartUpType.SecondUI;
						SELVADORAds.SetPass(true);
						break;
				}
				GoToHall(startUpType);

			});

		}


		void GoToHall(E_StartUpType startUpType = E_StartUpType.FirstUI)
		{
			SceneMgr.Instance.LoadSceneAsync(E_SceneType.Hall, true);
		}

		void Update()
		{

		}
	}
}
