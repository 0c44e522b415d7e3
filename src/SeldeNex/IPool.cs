/*
 * Hooks a pooled object gets: on creation with its pool manager and pool, on use, on delete.
 */
using UnityEngine;

namespace SeldeNex {
	public interface IPool {
		void OnCreate (SimplePool poolMgr, PrefabPool pool);
		void OnUse ();
		void OnDelete();
	}
}
