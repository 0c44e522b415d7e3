/*
 * Extension methods that write strings into Unity UI Text components, including a seconds count
 * formatted as minutes and seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace block_Puzzle
{
    public static class CExtension
    {
        public static void SetText(this GameObject obj, string value)
        {
            var txtUI = obj.GetComponent<Text>();
            // If the object has no Text component, nothing is written and no error is raised.
            if (txtUI != null)
            {
                txtUI.text = value;
            }
        }

        public static void SetText(this Text objText, string value)
        {
            objText.text = value;
        }

        public static void SetTimeText(this Text text, string preFix, int time)
        {
            TimeSpan t = TimeSpan.FromSeconds(time);
            // For example, time 125 with prefix "T " gives "T 02:05"; hours are dropped, so 3725
            // seconds also shows "02:05".
            text.text = preFix + string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
        }
    }
}
