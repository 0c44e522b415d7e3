/*
 * Names five star colours, numbered implicitly from Red at 0 to Purple at 4.
 */
using UnityEngine;

namespace MiniGamesStar
{
    public enum E_StarType
    {
        Red,
        Yellow,
        Blue,
        Green,
        Purple
    }
}
