/*
 * Generic base form for screens that work with one model type. It gives subclasses two events and
 * the virtual methods that raise them: ChooseModel carries a chosen MODEL inside ChooseEventArgs,
 * and UpdateList sends empty EventArgs. The constructor runs InitializeComponent, and Dispose
 * releases the container it creates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTor.Carnet.Forms.events;

namespace JalvaTor.Carnet.Forms.abstractForm
{
    /// <summary>
    /// Points type description at Form, so design-time tools describe this abstract generic class
    /// as an ordinary Form.
    /// </summary>
    [global::System.ComponentModel.TypeDescriptionProviderAttribute(typeof(System.Windows.Forms.Form))]
    public abstract class AbstractModelForm<MODEL> : AbstractForm
    {
        private System.ComponentModel.IContainer components;

        override protected void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "AbstractFormModel";
        }
        #region Form Members

        public AbstractModelForm()
        {
            InitializeComponent();
        }

        public event ChooseModelEventHandler ChooseModel;
        public delegate void ChooseModelEventHandler(Object sender, ChooseEventArgs<MODEL> e);
        /// <summary>
        /// Raises ChooseModel with the given model. With no subscribers the call does nothing.
        /// </summary>
        public virtual void OnChooseModel(MODEL model)
        {
            if (ChooseModel != null)
                ChooseModel(this, new ChooseEventArgs<MODEL>(model));
        }


        public event UpdateListEventHandler UpdateList;
        public delegate void UpdateListEventHandler(Object sender, EventArgs e);
        /// <summary>
        /// Uses the same subscriber check as OnChooseModel and sends a fresh empty EventArgs each
        /// time.
        /// </summary>
        public virtual void OnUpdateList()
        {
            if (UpdateList != null)
                UpdateList(this, new EventArgs());
        }
        #endregion

    }
}
