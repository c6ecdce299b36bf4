using System.Drawing;
using System.Windows.Forms;

namespace JalvaTor.Carnet.Forms.controls
{
    /// <summary>
    /// Класс с методами, необходимыми для работы макросов по форматированию текста в поля ввода:
    /// 1. Графа 1 области 1 и Графы 1 2 области 1 - блоки "Заявитель" и "Владелец".
    /// 2. Графа 3 области 1 - блок "Представитель"
    /// 5. Графа 5 области 1 - блок "Товар"
    /// </summary>
    public class MacroStringUtils
    {
        /// <summary>
        /// Limits in pixels: a box is full once the measured height goes past the limit, not when
        /// it equals it.
        /// </summary>
        private const int grafa1_1_text_height_px = 94; // досюда впоисывать полное ФИО + паспортные данные в grafa1_1
        private const int grafa1_2_text_height_px = 54; // досюда впоисывать полное название company в grafa1_2
        private const int grafa1_width_px = 346;        // ширина ввода текста в Графах 1_1, 1_2

        private const int grafa3_text_height_px = 88; // досюда впоисывать полное ФИО + паспортные данные
        private const int grafa3_text_width_px = 342; // ширина ввода текста в Графе 3

        private const int grafa5_text_height_px = 96; // досюда впоисывать полное название + производитель товара

        /// <summary>
        /// Метод, который проверяет, превысил ли текст границу 94 px для Графы 1_1 области 1 документа
        /// </summary>
        /// <param name="newHeight">Новая высота поля</param>
        /// <returns></returns>
        public static bool IsFullTextGrafa1_1(int newHeight)
        {
            return newHeight > grafa1_1_text_height_px;
        }

        /// <summary>
        /// Метод, который проверяет, превысил ли текст границу 54 px для Графы 1_2 области 1 документа
        /// </summary>
        /// <param name="newHeight">Новая высота поля</param>
        /// <returns></returns>
        public static bool IsFullTextGrafa1_2(int newHeight)
        {
            return newHeight > grafa1_2_text_height_px;
        }

        /// <summary>
        /// Метод, который проверяет, превысил ли текст границу 88 px для Графы 3 области 1 документа
        /// </summary>
        /// <param name="newHeight">Новая высота поля</param>
        /// <returns></returns>
        public static bool IsFullTextGrafa3(int newHeight)
        {
            return newHeight > grafa3_text_height_px;
        }

        /// <summary>
        /// Метод, который проверяет, превысил ли текст границу 96 px для Графы 5 области 1 документа
        /// </summary>
        /// <param name="newHeight">Новая высота поля</param>
        /// <returns></returns>
        public static bool IsFullTextGrafa5(int newHeight)
        {
            return newHeight > grafa5_text_height_px;
        }


        /// <summary>
        /// Получение высоты RichTextBox-а 
        /// </summary>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        public static int GetRichTextBoxHeight(RichTextBox ctrl)
        {
            // Get a count of the number of lines in the RTB - the width passed to 
            // TextRenderer doesn't seem to be taken into account, so you will have to 
            // work this out yourself.
            System.Drawing.Font font = ctrl.Font;
            int numTextChars = ctrl.Text.Length;

            // The line of the last character plus one gives the line count, wrapped lines
            // included, since the control counts lines by display; an empty box still counts one
            // line.
            int numLines = ctrl.GetLineFromCharIndex(numTextChars) + 1;
            // Adds the border and frame, the gap between outer bounds and client area, so the
            // result can be compared with an outer height.
            int buffer = (ctrl.Bounds.Height - ctrl.ClientSize.Height);

            // Line height is taken from one space in the control's font and multiplied by the line
            // count; for example 18 px per line times 5 lines plus 4 px of border gives 94, which
            // is not yet over the Графа 1_1 limit.
            float numPixels = System.Windows.Forms.
                TextRenderer.MeasureText(" ", font).Height * numLines + buffer;

            // The cast drops any fraction.
            return (int)numPixels;
        }

        /// <summary>
        /// Same measure as GetRichTextBoxHeight, but for a given line count rather than the box's
        /// own text, so the height of a planned number of lines can be checked before it is
        /// entered.
        /// </summary>
        public static int GetRichTextBoxHeightLines(RichTextBox ctrl, int line_count)
        {
            // Get a count of the number of lines in the RTB - the width passed to 
            // TextRenderer doesn't seem to be taken into account, so you will have to 
            // work this out yourself.
            System.Drawing.Font font = ctrl.Font;
            // The text length is read here but not used in the result.
            int numTextChars = ctrl.Text.Length;

            int numLines = line_count;
            int buffer = (ctrl.Bounds.Height - ctrl.ClientSize.Height);

            float numPixels = System.Windows.Forms.
                TextRenderer.MeasureText(" ", font).Height * numLines + buffer;

            return (int)numPixels;
        }
    }
}
