/*
 * Parses a CSV text asset from Resources into nested dictionaries. The first non-empty line gives
 * the column names, and each later line becomes a row keyed by its first cell. ReadCfg looks up
 * one cell by row number and column name; it logs an error and returns null when the table, row or
 * column is absent. A missing asset yields an empty table.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CfgData
{
    /// <summary>
    /// 读取 Resources 下的 CSV 配置表: 第一行是列名, 之后每行以第一列(行号)为键
    /// </summary>
    public static class CfgReader
    {
        //表[行号][列名] = 值
        public static Dictionary<string, Dictionary<string, string>> LoadCfgDataFormCSV(string name)
        {
            var table = new Dictionary<string, Dictionary<string, string>>();
            TextAsset asset = Resources.Load<TextAsset>(name);
            if (asset == null)
            {
                DebugUtil.Error("配置表不存在：" + name);
                return table;
            }
            string[] heads = null;
            foreach (string text in asset.text.Split('\n'))
            {
                // Trimming removes a trailing carriage return, so files with either line ending
                // parse the same way.
                string line = text.Trim();
                if (line.Length == 0) continue;
                string[] cells = line.Split(',');
                if (heads == null)
                {
                    heads = cells;
                    continue;
                }
                var row = new Dictionary<string, string>();
                // A line shorter than the header gets only the columns it has, and cells past the
                // header's length are dropped.
                for (int i = 0; i < heads.Length && i < cells.Length; i++)
                {
                    row[heads[i].Trim()] = cells[i].Trim();
                }
                // A later line with the same first cell replaces the earlier row. For "id,name"
                // followed by "3,Ball", table["3"]["name"] is "Ball".
                table[cells[0].Trim()] = row;
            }
            return table;
        }

        //没有该格子时报错并返回 null
        public static string ReadCfg(string column, int row, Dictionary<string, Dictionary<string, string>> table)
        {
            Dictionary<string, string> rowCells;
            string value;
            if (table != null && table.TryGetValue(row.ToString(), out rowCells) && rowCells.TryGetValue(column, out value))
            {
                return value;
            }
            DebugUtil.Error(string.Format("配置表没有第 {0} 行的 {1}", row, column));
            return null;
        }
    }
}
