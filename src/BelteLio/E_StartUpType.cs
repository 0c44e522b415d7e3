/*
 * Lists startup modes, numbered implicitly from None at 0 through Max at 4.
 */
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BelteLio
{
    public enum E_StartUpType
    {
        None = 0,
        Addit ,
        FirstUI,
        SecondUI,
        Max,
    }
}
