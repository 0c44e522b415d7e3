/*
 * Stores board rows, columns and bomb count in static fields shared by all callers, plus a plane
 * enum.
 */
using UnityEngine;

namespace MiniGamesMine
{
    public static class ModuleLevel
    {
        public static int rows;    //行
        public static int cols;    //列
        public static int bombs;   //地雷

    }

    public enum PanType
    {
        XZ, //xz平面
        XY, //XY平面 
    }


}
