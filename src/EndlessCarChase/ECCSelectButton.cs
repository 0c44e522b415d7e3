using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EndlessCarChase
{
    public class ECCSelectButton : MonoBehaviour
    {
        public GameObject selectedButton;

        /// <summary>
        /// Runs on every enable, so reopening a menu selects selectedButton again. Does nothing if
        /// either it or the EventSystem is missing.
        /// </summary>
        private void OnEnable()
        {
            // Make the new selected button the currently selected one.
            if (selectedButton && EventSystem.current)
                EventSystem.current.SetSelectedGameObject(selectedButton);
        }
    }
}
