using System.Globalization;
using NPOI.SS.UserModel;

namespace JalvaTor.Carnet.util.npoi
{
    /// <summary>
    /// Reads the cells of one sheet of a workbook as text. Numbers are written with a '.' as the
    /// decimal separator and no grouping; a formula gives its last computed value.
    /// </summary>
    public abstract class AbstractReader
    {
        protected IWorkbook book;
        protected ISheet sheet;
        protected int sheetIndex;

        /// <summary>Rows of the sheet up to its last used one, counted from 0.</summary>
        public int RowCount
        {
            get { return sheet == null || sheet.PhysicalNumberOfRows == 0 ? 0 : sheet.LastRowNum + 1; }
        }

        /// <summary>The cell's text, trimmed; "" for a missing or empty cell.</summary>
        public string GetCellText(int row, int column)
        {
            IRow r = sheet.GetRow(row);
            ICell cell = r == null ? null : r.GetCell(column);
            if (cell == null)
                return "";
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return cell.NumericCellValue.ToString("0.##########", CultureInfo.InvariantCulture);
                case CellType.String:
                    return cell.StringCellValue.Trim();
                case CellType.Boolean:
                    return cell.BooleanCellValue ? "1" : "0";
                default:
                    return "";
            }
        }
    }
}
