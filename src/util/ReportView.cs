/*
 * Lists six report views with implicit values 0 to 5, each carrying a Russian Description: cover,
 * transit, import, re-export, export and re-import.
 */
using System.ComponentModel;
using JalvaTor.Framework.util.enumeration;

namespace JalvaTor.Carnet.util {
	public enum ReportView { 
		[Description("Обложка")]
		GREEN,
		[Description("Транзит")]
		TRANSIT,
		[Description("Ввоз")]
		WHITE_IMPORT,
		[Description("Обратный вывоз")]
		WHITE_REEXPORT,
		[Description("Вывоз")]
		YELLOW_EXPORT,
		[Description("Обратный ввоз")]
		YELLOW_REIMPORT
	}
}
