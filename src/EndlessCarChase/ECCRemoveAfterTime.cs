using UnityEngine;

namespace EndlessCarChase
{
	/// <summary>
	/// Destroys its GameObject removeAfterTime seconds after Start.
	/// </summary>
	public class ECCRemoveAfterTime : MonoBehaviour
	{
		[Tooltip("How many seconds to wait before removing this object")]
		public float removeAfterTime = 1.0f;
		
		void Start ()
	    {
		    // Destory this game object after a period of time.
	        Destroy(gameObject, removeAfterTime);
		}
	}
}
