using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web;

namespace Gift.Utile
{
    /// <summary>
    /// 礼品卡、订单的导入导出（CSV，Excel 可打开）
    /// </summary>
    public class OperateExcel
    {
        /// <summary>
        /// 把表格作为 CSV 文件下载（UTF-8，首行为列名）
        /// </summary>
        public static void ExportCSV(DataTable dt, string fileName)
        {
            StringBuilder sb = new StringBuilder();
            List<string> cells = new List<string>();
            foreach (DataColumn dc in dt.Columns)
                cells.Add(Quote(dc.ColumnName));
            sb.Append(string.Join(",", cells.ToArray())).Append("\r\n");
            foreach (DataRow dr in dt.Rows)
            {
                cells.Clear();
                foreach (object value in dr.ItemArray)
                    cells.Add(Quote(value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") : value.ToString()));
                sb.Append(string.Join(",", cells.ToArray())).Append("\r\n");
            }
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "text/csv";
            response.ContentEncoding = Encoding.UTF8;
            response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName, Encoding.UTF8));
            response.BinaryWrite(Encoding.UTF8.GetPreamble());
            response.Write(sb.ToString());
            response.End();
        }

        /// <summary>
        /// 读入 CSV 文件：首行为列名，其余每行一条记录
        /// </summary>
        public static DataTable InputCSV(string filePath)
        {
            DataTable dt = new DataTable();
            string[] lines = File.ReadAllLines(filePath, Encoding.UTF8);
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Trim() == "")
                    continue;
                string line = lines[i];
                while (Unclosed(line) && i + 1 < lines.Length)
                    line += "\n" + lines[++i];
                List<string> fields = Split(line);
                if (dt.Columns.Count == 0)
                {
                    foreach (string name in fields)
                        dt.Columns.Add(dt.Columns.Contains(name) || name == "" ? "Column" + (dt.Columns.Count + 1) : name);
                    continue;
                }
                DataRow dr = dt.NewRow();
                for (int j = 0; j < fields.Count && j < dt.Columns.Count; j++)
                    dr[j] = fields[j];
                dt.Rows.Add(dr);
            }
            return dt;
        }

        private static bool Unclosed(string line)
        {
            int count = 0;
            foreach (char c in line)
                if (c == '"')
                    count++;
            return count % 2 == 1;
        }

        private static string Quote(string value)
        {
            return value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        private static List<string> Split(string line)
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    field.Append(line[++i]);
                else if (c == '"')
                    quoted = !quoted;
                else if (c == ',' && !quoted)
                {
                    fields.Add(field.ToString().Trim());
                    field.Length = 0;
                }
                else
                    field.Append(c);
            }
            fields.Add(field.ToString().Trim());
            return fields;
        }
    }
}
