/*
 * Opens an existing .xls workbook with NPOI's HSSF reader and positions on its first sheet, index
 * 0. A missing file throws FileNotFoundException.
 */
using System.IO;
using System.Data.SqlClient;

using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace JalvaTor.Carnet.util.npoi
{
	public class XlsReader : AbstractReader
	{
		public XlsReader(FileInfo file)
		{
			if (!file.Exists)
			{
				throw new FileNotFoundException(file.FullName);
			}

            this.book = new HSSFWorkbook(new FileStream(file.FullName, FileMode.Open));

            this.sheet = this.book.GetSheetAt(0);

			this.sheetIndex = 0;
		}
	}
}
