/*
 * Holds static state shared by the mini-games and their UI: the revive price and multiplier, the
 * ad wait limit in seconds, relive flags and scores, the language choice and login details. The
 * values live on the class, not on any instance of this component.
 */
using UnityEngine;
public class ReliveData : MonoBehaviour
{
    public static int reliveTime = 1;
    public static int reliveCoin = 20;
    public static float loadAdLimitTime = 40f;

    public static bool isGame2048Relive;
    public static float game2048Score;
    public static bool isGameSnakeRelive;
    public static int gameSnakeScore;
    public static bool isBallTQWZRelive;
    public static bool isShare;
    public static bool isRelive;
    public static int lanuageValue;
    public static string playerName;
    public static string languageStr;
    public static int isLoginDaily = 0;
    public static bool isLogin;
    public static int lookAdCount = 0;
    public static int shareCount = 0;
    void Awake()
    {

    }
}
