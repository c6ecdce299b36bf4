/*
 * Lists print page choices, whose Russian Description texts name all pages (duplex only), odd
 * front pages, even back pages, or chosen pages.
 */
using System.ComponentModel;

namespace JalvaTor.Carnet.util {
    public enum PrintPageFormat { 
        [Description("Все старницы (только двусторонняя печать)")]
                ALL,
                [Description("Лицо (нечетные)")]
                ODD,
                [Description("Оборот (четные)")]
                EVEN,
                [Description("Выбрать страницы")]
                SELECTED
    }
}
