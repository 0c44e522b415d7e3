/*
 * Main menu panel. Awake looks up five child buttons by name and wires four of them to pass a game
 * key ("jump", "snake", "2048", "tower") to MiniGamesHall.UIHall.instance.OnItemClick; the More
 * button only hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainUI : MonoBehaviour
{
    private Button buttonJump;
    private Button buttonSnake;
    private Button buttonGame2048;
    private Button buttonTower;
    private Button buttonMore;
    void Awake()
    {

        InitUIOnAwake();
        InitDataOnAwake();
        // Listeners are attached after InitUIOnAwake because they need the button references it
        // fills. A missing child name makes the chained GetComponent call throw a
        // NullReferenceException there.
        InitListenerOnAwake();
    }
    private void InitUIOnAwake()
    {
        buttonJump = transform.Find("ButtonJump").GetComponent<Button>();
        buttonSnake = transform.Find("ButtonSnake").GetComponent<Button>();
        buttonGame2048 = transform.Find("ButtonGame2048").GetComponent<Button>();
        buttonTower = transform.Find("ButtonTower").GetComponent<Button>();
        buttonMore = transform.Find("ButtonMore").GetComponent<Button>();
    }
    private void InitDataOnAwake()
    {

    }
    private void InitListenerOnAwake()
    {
        buttonJump.onClick.AddListener(ButtonJump_OnClick);
        buttonSnake.onClick.AddListener(ButtonSnake_OnClick);
        buttonGame2048.onClick.AddListener(ButtonGame2048_OnClick);
        buttonTower.onClick.AddListener(ButtonTower_OnClick);
        buttonMore.onClick.AddListener(ButtonMore_OnClick);
    }
    void ButtonJump_OnClick()
    {
        MiniGamesHall.UIHall.instance.OnItemClick("jump");
    }
    void ButtonSnake_OnClick()
    {
        MiniGamesHall.UIHall.instance.OnItemClick("snake");
    }
    void ButtonGame2048_OnClick()
    {
        MiniGamesHall.UIHall.instance.OnItemClick("2048");
    }
    void ButtonTower_OnClick()
    {
        MiniGamesHall.UIHall.instance.OnItemClick("tower");
    }
    void ButtonMore_OnClick()
    {
        // This hides the menu itself, and nothing else is opened here.
        gameObject.SetActive(false);
    }
}
