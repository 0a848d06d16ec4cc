/*
 * Panel for editing one text variable through a name box and a value box. Both buttons go through
 * SaveVariable, which checks the name, stores the variable and raises VariableChanging. Insert
 * puts the variable into the document only when that save succeeded.
 */
using DocMaker.Modules.Variables;
using System;
using System.Windows.Forms;

namespace DocMaker.Panels
{
    public partial class PanelTextVariable : PanelWord
    {
        /// <summary>
        /// Изменяемая переменная. Если null, при сохранении создается новая
        /// </summary>
        public Variable Variable { get; set; }

        public string VariableName { get => txtName.Text; set => txtName.Text = value; }

        public string VariableValue { get => txtValue.Text; set => txtValue.Text = value; }

        /// <summary>
        /// Переменная сохранена
        /// </summary>
        public event Action VariableChanging;

        public PanelTextVariable() : base("Текстовая переменная")
        {
            InitializeComponent();

            CustomTaskPanel.Width = 400;
        }

        /// <summary>
        /// Сохранение переменной. Возвращает false, если название не задано
        /// </summary>
        private bool SaveVariable()
        {
            // The name is trimmed before the check, so a name of only spaces counts as empty; the
            // value is stored as typed.
            string name = txtName.Text.Trim();
            if (name == "")
            {
                MessageBox.Show("Введите название переменной", "Текстовая переменная", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            // Переименованная переменная сохраняется как новая, прежняя остается в документе
            if (Variable == null || Variable.Name != name)
                Variable = new Variable();

            Variable.Name = name;
            Variable.Value = txtValue.Text;
            Variable.Save();

            // Raised only after a successful save, so listeners see the stored variable.
            VariableChanging?.Invoke();
            return true;
        }

        private void Save(object sender, EventArgs e)
        {
            SaveVariable();
        }

        private void Insert(object sender, EventArgs e)
        {
            // Variable is set by SaveVariable, so it is never null here.
            if (SaveVariable())
                Variable.InsertToWord();
        }
    }
}
