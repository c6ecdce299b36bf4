using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTor.Carnet.Forms.controls
{
    /// <summary>
    /// Расширение класса <see cref="System.Windows.Forms.ErrorProvider"/>.
    /// Добавляет постоянный цвет фона для указания ошибки.
    /// </summary>
    [ProvideProperty("Error", typeof (Control))]
    [ProvideProperty("ErrorBackColor", typeof (Control))]
    public class ErrorProvider : System.Windows.Forms.ErrorProvider, IExtenderProvider
    {
        /// <summary>
        /// Per-control highlight that overrides DefaultErrorColor.
        /// </summary>
        private readonly IDictionary<Control, Color> _errorColors;
        private readonly IDictionary<Control, string> _errorTexts;
        /// <summary>
        /// No duplicates are kept here, so HasErrors and IsErrorControl reflect distinct controls.
        /// </summary>
        private readonly IList<Control> _erroredControls;
        /// <summary>
        /// Back color to restore when an error is cleared. Entries are never removed, so
        /// ClearErrors restores every control ever highlighted.
        /// </summary>
        private readonly IDictionary<Control, Color> _originalColors;
        private readonly ToolTip _toolTip;
        private Color _defaultErrorColor;
        private IContainer components;

        /// <summary>Инициализирует новый экземпляр <see cref="ErrorProvider"/> класса.</summary>
        public ErrorProvider()
            : this(null)
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="ErrorProvider"/> класса с данным
        /// контейнера.
        /// </summary>
        /// <param name="container">Контейнер, которому подключен данный контрол.</param>
        public ErrorProvider(IContainer container)
        {
            // Passing null, as the parameterless constructor does, skips container registration.
            if (container != null)
                container.Add(this);

            InitializeComponent();

            // Opaque with red 255, green 220, blue 220. This matches the DefaultValue attribute,
            // so the designer does not serialize the default.
            DefaultErrorColor = Color.FromArgb(0xff, 0xff, 0xdc, 0xdc);

            _erroredControls = new List<Control>();
            _originalColors = new Dictionary<Control, Color>();
            _errorColors = new Dictionary<Control, Color>();
            _errorTexts = new Dictionary<Control, string>();
            _toolTip = new ToolTip(components);
        }

        /// <summary>Извещает о событии изменения цвета подсветки для ошибочных контролов.</summary>
        [Category("Property Changed")]
        public event EventHandler DefaultErrorColorChanged;

        /// <summary>Цвет подсветки для ошибочных контролов по умолчанию.</summary>
        [Category("Appearance")]
        [DefaultValue(typeof (Color), "255, 255, 220, 220")]
        public Color DefaultErrorColor
        {
            get { return _defaultErrorColor; }
            set
            {
                // The change event fires only when the color actually differs.
                if (DefaultErrorColor != value)
                {
                    _defaultErrorColor = value;
                    OnDefaultErrorColorChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>Возвращает наличие ошибок.</summary>
        public bool HasErrors { get { return _erroredControls.Count != 0; } }

        /// <summary>Данные этого <see cref="ErrorProvider"/>.</summary>
        [Category("Data")]
        [TypeConverter(typeof (StringConverter))]
        [DefaultValue(null)]
        public object Tag { get; set; }

        /// <summary>Убирает ошибку с указанного контрола.</summary>
        /// <param name="control">Контрол, с которого убирается ошибка.</param>
        public void ClearError(Control control)
        {
            // Restores the color only if the control was highlighted or given its own error color.
            Color color;
            if (_originalColors.TryGetValue(control, out color))
                control.BackColor = color;

            _errorTexts.Remove(control);
            _toolTip.SetToolTip(control, null);
            _erroredControls.Remove(control);
        }

        /// <summary>Убирает ошибки со всех контролов.</summary>
        public void ClearErrors()
        {
            // TableLayoutPanel entries keep their current back color here. ClearError restores
            // them individually.
            foreach (var errorControl in _originalColors)
            {
                if(!(errorControl.Key is TableLayoutPanel))
                errorControl.Key.BackColor = errorControl.Value;
            }

            _errorTexts.Clear();
            _toolTip.RemoveAll();
            _erroredControls.Clear();
        }

        /// <summary>Получает описание ошибки для указанного контрола.</summary>
        /// <param name="control">Контрол, для которого получается описание ошибки.</param>
        /// <returns>Описание ошибки для указанного контрола.</returns>
        [Category("Appearance")]
        [DefaultValue("")]
        public string GetError(Control control)
        {
            // Never returns null: a control without an error gives an empty string.
            if (control == null)
                throw new ArgumentNullException("control");

            string message;

            if (!_errorTexts.TryGetValue(control, out message))
                message = string.Empty;

            return message;
        }

        /// <summary>Получает цвет подсветки указанного контрола, делая его ошибочным.</summary>
        /// <param name="control">Ошибочный контрол.</param>
        /// <returns>Цвет подсветки ошибочного контрола.</returns>
        [Category("Appearance")]
        [DefaultValue(typeof (Color), "255, 255, 220, 220")]
        public Color GetErrorBackColor(Control control)
        {
            Color color;

            // The default is read at call time, so changing DefaultErrorColor affects later
            // highlights.
            if (!_errorColors.TryGetValue(control, out color))
                color = DefaultErrorColor;

            return color;
        }

        /// <summary>Задает описание ошибки для указанного контрола.</summary>
        /// <param name="control">Контрол, для которого задается описание ошибки.</param>
        /// <param name="value">Задаваемое описание.</param>
        public void SetError(Control control, string value)
        {
            if (control == null)
                throw new ArgumentNullException("control");

            // Null and empty both clear the error. Any other text stores it and highlights again,
            // even if unchanged.
            if (value == null)
                value = string.Empty;

            if (!string.IsNullOrEmpty(value))
            {
                _errorTexts[control] = value;
                ShowError(control);
            }
            else
                ClearError(control);
        }

        /// <summary>Задает цвет подсветки указанного контрола, делая его ошибочным.</summary>
        /// <param name="control">Ошибочный контрол.</param>
        /// <param name="value">Цвет подсветки.</param>
        public void SetErrorBackColor(Control control, Color value)
        {
            // Records the control's current color as the one to restore, so call it while the
            // control shows its normal color. The new color is applied on the next ShowError.
            _originalColors[control] = control.BackColor;
            _errorColors[control] = value;
        }

        /// <summary>Раскрывает событие <see cref="DefaultErrorColorChanged"/>.</summary>
        /// <param name="e">
        /// A <see cref="EventArgs"/> that contains the event data.
        /// </param>
        protected virtual void OnDefaultErrorColorChanged(EventArgs e)
        {
            // Copying to a local keeps an unsubscribe between the null check and the call from
            // causing a null invocation.
            EventHandler handler = DefaultErrorColorChanged;
            if (handler != null) handler(this, e);
        }

        /// <summary>Указывает ошибку на указанном контроле.</summary>
        /// <param name="control">Контрол, на котором указывается ошибка.</param>
        protected virtual void ShowError(Control control)
        {
            if (control == null)
                throw new ArgumentNullException("control");

            // The original color is captured only on the first show, so repeated errors never
            // record the highlight as the original.
            if (!_originalColors.ContainsKey(control))
                _originalColors.Add(control, control.BackColor);

            control.BackColor = GetErrorBackColor(control);
            // The error text is shown as the control's tooltip.
            _toolTip.SetToolTip(control, GetError(control));

            if (!_erroredControls.Contains(control))
                _erroredControls.Add(control);
        }

        #region IExtenderProvider Members

        bool IExtenderProvider.CanExtend(object extendee)
        {
            // Any Control gains the Error and ErrorBackColor designer properties.
            return extendee is Control;
        }

        #endregion

        /// <summary>Возвращает наличие ошибки на контроле control</summary>
        /// <param name="control">Контрол, на предмет ошибки</param>
        /// <returns>true - контрол с ошибкой</returns>
        public bool IsErrorControl(Control control)
        {
            return _erroredControls.Contains(control);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
