using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.model;

namespace JalvaTor.Carnet.Forms.controls.holder
{
    /// <summary>
    /// The dialog a holder or a representative of the certificate is edited in: the kind of person
    /// and the name on the first tab, the address and contacts on the second. Save checks a copy
    /// with the model's own rules and marks the fields in error; only a valid copy is written into
    /// the model, then <see cref="OnSaved"/> runs and the dialog closes.
    /// </summary>
    public abstract class CounterpartLineManage : Form
    {
        private static readonly string[,] Fields = {
            { "Title", "Наименование" }, { "LastName", "Фамилия" }, { "FirstName", "Имя" }, { "SecondName", "Отчество" },
            { "ZipCode", "Почтовый индекс" }, { "Region", "Регион" }, { "Town", "Населенный пункт" }, { "Address", "Адрес" },
            { "Phone", "Телефон" }, { "Email", "E-mail" }, { "WebSite", "Веб-сайт" } };
        private const int AddressFieldsFrom = 4;

        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly ComboBox cbType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly ComboBox cbCountry = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly Dictionary<string, TextBox> boxes = new Dictionary<string, TextBox>();
        private readonly ErrorProvider errors = new ErrorProvider();
        private readonly Button btnSave = new Button { Text = "Сохранить", Width = 100 };
        private readonly string typeProperty;
        private AbstractModel model;

        private static readonly OwnerTypeEnum[] Types = (OwnerTypeEnum[])Enum.GetValues(typeof(OwnerTypeEnum));

        private bool Physical
        {
            get { return cbType.SelectedIndex >= 0 && Types[cbType.SelectedIndex] == OwnerTypeEnum.PhysicalOwner; }
        }

        protected CounterpartLineManage(string caption, string typeProperty)
        {
            this.typeProperty = typeProperty;
            Text = caption;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(520, 330);

            cbType.Items.AddRange(Types.Select(t => (object)Describe(t)).ToArray());
            cbType.SelectedIndexChanged += (s, e) => EnableNameFields();
            cbCountry.DisplayMember = "Title";

            TableLayoutPanel names = Page("Наименование");
            AddRow(names, "Тип", cbType);
            TableLayoutPanel address = Page("Адрес");
            AddRow(address, "Страна", cbCountry);
            for (int i = 0; i < Fields.GetLength(0); i++)
            {
                TextBox box = new TextBox { Dock = DockStyle.Fill, Name = Fields[i, 0] };
                boxes.Add(Fields[i, 0], box);
                AddRow(i < AddressFieldsFrom ? names : address, Fields[i, 1], box);
            }
            foreach (TableLayoutPanel table in new[] { names, address })
            {
                table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
                table.RowCount = table.RowStyles.Count;
            }

            Button btnCancel = new Button { Text = "Отмена", Width = 100, DialogResult = DialogResult.Cancel };
            btnSave.Click += btnSave_Click;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnSave);
            Controls.Add(tabs);
            Controls.Add(buttons);
            AcceptButton = btnSave;
            CancelButton = btnCancel;
        }

        /// <summary>The columns of the model's rules that Save checks, for the kind of person chosen.</summary>
        protected abstract string[] ValidatedColumns(bool physical);

        /// <summary>Runs after the checked values are written into the model.</summary>
        protected abstract void OnSaved();

        /// <summary>Shows the model's values; the address tab comes first unless isFirstTab.</summary>
        protected void Edit(AbstractModel model, IList<Country> countries, bool isFirstTab)
        {
            this.model = model;
            btnSave.Enabled = model != null;
            cbCountry.Items.Clear();
            cbCountry.Items.AddRange((countries ?? new List<Country>()).ToArray());
            tabs.SelectedIndex = isFirstTab ? 0 : 1;
            if (model == null)
                return;
            cbType.SelectedIndex = Array.IndexOf(Types, (OwnerTypeEnum)Property(typeProperty).GetValue(model));
            string code = (string)Property("CountryCode").GetValue(model);
            cbCountry.SelectedItem = cbCountry.Items.Cast<Country>().FirstOrDefault(c => c.Code == code);
            foreach (KeyValuePair<string, TextBox> box in boxes)
                box.Value.Text = (string)Property(box.Key).GetValue(model) ?? "";
            EnableNameFields();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            AbstractModel copy = (AbstractModel)model.Clone();
            Write(copy);
            PropertyInfo indexer = copy.GetType().GetProperty("Item", new[] { typeof(string) });
            errors.ClearErrors();
            foreach (string column in ValidatedColumns(Physical))
            {
                string error = (string)indexer.GetValue(copy, new object[] { column });
                if (!string.IsNullOrEmpty(error))
                    errors.SetError(ErrorControl(column), error);
            }
            if (errors.HasErrors)
                return;
            Write(model);
            OnSaved();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Writes the fields into the model. A private person's name is made of the last, first and
        /// second names, and only the chosen kind's name fields are kept.
        /// </summary>
        private void Write(AbstractModel target)
        {
            bool physical = Physical;
            Property(typeProperty).SetValue(target, Types[cbType.SelectedIndex]);
            Country country = cbCountry.SelectedItem as Country;
            if (country != null)
            {
                Property("Country").SetValue(target, country.Title);
                Property("CountryCode").SetValue(target, country.Code);
            }
            foreach (KeyValuePair<string, TextBox> box in boxes)
            {
                bool nameField = box.Key == "LastName" || box.Key == "FirstName" || box.Key == "SecondName";
                string value = nameField && !physical ? "" : box.Value.Text.Trim();
                Property(box.Key).SetValue(target, value);
            }
            if (physical)
                Property("Title").SetValue(target, string.Join(" ", new[] { boxes["LastName"], boxes["FirstName"], boxes["SecondName"] }
                    .Select(b => b.Text.Trim()).Where(s => s.Length > 0).ToArray()));
        }

        /// <summary>The field a rule's column is shown on; a combined column marks its tab's first field.</summary>
        private Control ErrorControl(string column)
        {
            if (column == "CountryCode" || column == "AddressString")
                return cbCountry;
            if (column == "HolderTitle" || column == "Title" || column == "TitleString")
                return boxes[Physical ? "LastName" : "Title"];
            return boxes[column];
        }

        private void EnableNameFields()
        {
            bool physical = Physical;
            boxes["Title"].Enabled = !physical;
            boxes["LastName"].Enabled = boxes["FirstName"].Enabled = boxes["SecondName"].Enabled = physical;
        }

        private PropertyInfo Property(string name)
        {
            return model.GetType().GetProperty(name);
        }

        private TableLayoutPanel Page(string text)
        {
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(6) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            TabPage page = new TabPage(text);
            page.Controls.Add(table);
            tabs.TabPages.Add(page);
            return table;
        }

        private static void AddRow(TableLayoutPanel table, string label, Control box)
        {
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
            table.Controls.Add(new Label { Text = label, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft }, 0, table.RowStyles.Count - 1);
            table.Controls.Add(box, 1, table.RowStyles.Count - 1);
        }

        private static string Describe(OwnerTypeEnum type)
        {
            System.ComponentModel.DescriptionAttribute description = typeof(OwnerTypeEnum).GetField(type.ToString())
                .GetCustomAttribute<System.ComponentModel.DescriptionAttribute>();
            return description == null ? type.ToString() : description.Description;
        }
    }
}
