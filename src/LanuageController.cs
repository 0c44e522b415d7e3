/*
 * Drives the language dropdown. It restores the saved index from ReliveData.lanuageValue and shows
 * index 0 as Chinese and 1 as English. On change it stores the choice in ReliveData and
 * PlayerPrefs and fires UpdateSettingUI so SettingUI refreshes its labels.
 */
using UnityEngine;
using UnityEngine.UI;
using GameCore;
public class LanuageController : MonoBehaviour
{
    private Dropdown dropdown;
    private Text textLanguage;
    void Awake()
    {
        dropdown = GetComponent<Dropdown>();
        textLanguage = transform.Find("TextLanguage").GetComponent<Text>();
        dropdown.onValueChanged.AddListener(Dropdown_OnValueChanged);
    }
    void Start()
    {
        // Dropdown_OnValueChanged is registered in Awake, so assigning value here can itself
        // invoke it when the index differs.
        dropdown.value = ReliveData.lanuageValue;
        if(dropdown.value == 0)
        {
            textLanguage.text = "中文";
        }
        else if(dropdown.value == 1)
        {
            textLanguage.text = "English";
        }
    }
    void Dropdown_OnValueChanged(int value)
    {
        ReliveData.lanuageValue = value;
        if (value == 0)
        {
            textLanguage.text = "中文";
            ReliveData.languageStr = "中文";
        }
        else if (value == 1)
        {
            textLanguage.text = "English";
            ReliveData.languageStr = "English";
        }
        PlayerPrefs.SetString("Language", ReliveData.languageStr);
        EventDispatcher.TriggerEvent(GameCore.EMessageType.UpdateSettingUI);
    }
}
