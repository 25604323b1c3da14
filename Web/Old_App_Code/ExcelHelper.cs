using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Web.Old_App_Code
{
    /// <summary>
    /// Excel导入导出（NPOI）
    /// </summary>
    public class ExcelHelper
    {
        #region 导出
        /// <summary>
        /// 把DataTable导出为Excel（.xls）文件，作为附件输出到浏览器
        /// </summary>
        /// <param name="dt">数据（列名作为表头）</param>
        /// <param name="fileName">下载文件名</param>
        /// <param name="sheetName">工作表名称</param>
        public static void ExportDataTableToExcel(DataTable dt, string fileName, string sheetName)
        {
            IWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet(sheetName);

            IRow headerRow = sheet.CreateRow(0);
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                headerRow.CreateCell(i).SetCellValue(dt.Columns[i].ColumnName);
            }

            for (int r = 0; r < dt.Rows.Count; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    object value = dt.Rows[r][i];
                    if (value == DBNull.Value)
                        continue;
                    ICell cell = row.CreateCell(i);
                    if (IsNumber(value))
                        cell.SetCellValue(Convert.ToDouble(value));
                    else
                        cell.SetCellValue(value.ToString());
                }
            }

            using (MemoryStream ms = new MemoryStream())
            {
                workbook.Write(ms);
                HttpResponse response = HttpContext.Current.Response;
                response.Clear();
                response.ContentType = "application/vnd.ms-excel";
                response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(fileName, Encoding.UTF8));
                response.BinaryWrite(ms.ToArray());
                // Mono's End() may complete the request without stopping the page: keep what the page renders after it out of the file
                response.Flush();
                response.SuppressContent = true;
                response.End();
            }
        }

        /// <summary>
        /// 是否数值
        /// </summary>
        private static bool IsNumber(object value)
        {
            return value is byte || value is short || value is int || value is long || value is float || value is double || value is decimal;
        }
        #endregion

        #region 导入
        /// <summary>
        /// 把Excel文件（.xls或.xlsx）的一个工作表读入DataTable，各列均为文本
        /// </summary>
        /// <param name="excelPath">Excel文件物理路径</param>
        /// <param name="sheetName">工作表名称</param>
        /// <param name="headerRowIndex">表头所在行（从0开始），其下各行为数据</param>
        /// <returns>数据（表头作为列名，跳过空行）</returns>
        public static DataTable ImportDataTableFromExcel(string excelPath, string sheetName, int headerRowIndex)
        {
            DataTable dt = new DataTable();
            using (FileStream file = new FileStream(excelPath, FileMode.Open, FileAccess.Read))
            {
                IWorkbook workbook = WorkbookFactory.Create(file);
                ISheet sheet = workbook.GetSheet(sheetName);
                IFormulaEvaluator evaluator = workbook.GetCreationHelper().CreateFormulaEvaluator();
                DataFormatter formatter = new DataFormatter();

                IRow headerRow = sheet.GetRow(headerRowIndex);
                int cellCount = headerRow.LastCellNum;
                for (int i = 0; i < cellCount; i++)
                {
                    dt.Columns.Add(formatter.FormatCellValue(headerRow.GetCell(i), evaluator).Trim());
                }

                for (int r = headerRowIndex + 1; r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r);
                    if (row == null)
                        continue;
                    DataRow dr = dt.NewRow();
                    bool empty = true;
                    for (int i = 0; i < cellCount; i++)
                    {
                        string value = formatter.FormatCellValue(row.GetCell(i), evaluator);
                        dr[i] = value;
                        if (value != "")
                            empty = false;
                    }
                    if (!empty)
                        dt.Rows.Add(dr);
                }
            }
            return dt;
        }
        #endregion
    }
}
