/*
 * Creates a directory, along with any missing parent directories, only when it does not already
 * exist.
 */
using System.IO;
using UnityEngine;

namespace ResUpdate
{
    public class ResUpdateUtils
    {
        static public void CreateDirectory(string directioryName)
        {
            if (!Directory.Exists(directioryName))
            {
                Directory.CreateDirectory(directioryName);
            }
        }
    }
}
