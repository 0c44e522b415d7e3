/*
 * Keeps one static ECCAdsManager reference that any code can read or overwrite through Instance.
 */
using UnityEngine;

namespace EndlessCarChase {
	public class ECCAdsManager : MonoBehaviour {

		private static ECCAdsManager instance;
		#region Getter and Setter
		public static ECCAdsManager Instance {
			get {
				return instance;
			}
			set {
				instance = value;
			}
		}
		#endregion

	}
}
