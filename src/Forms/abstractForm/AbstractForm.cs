using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace JalvaTor.Carnet.Forms.abstractForm
{
    /// <summary>
    /// Base of the program's model forms. Sets the thread's culture to the program's before the
    /// derived form reads its resources, as every form of the program does first.
    /// </summary>
    public abstract class AbstractForm : Form
    {
        protected AbstractForm()
        {
            CultureInfo culture = new CultureInfo(Program.appSettings.Culture);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }
    }
}
