/*
 * Panel whose return button deactivates its own GameObject; its text and button fields are public
 * and set from outside.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoHintUI : MonoBehaviour
{
    public Text centText;
    public Text playText;
    public Text ReturnText;
    public Button btnReturn;


	void Awake()
	{
		btnReturn.onClick.AddListener(delegate () {
			this.gameObject.SetActive(false);
        });
	}
}
