/*
 * Lists the data sources linked to the active document, one path per grid row, and acts on the
 * selected row from the menu: update it, point it at another Excel file, break the link or delete
 * its variables. Each action starts with SelectedSource, which stops it when nothing is selected,
 * and ends by refilling the grid. Update and delete also refresh the document's fields.
 */
using DocMaker.Modules.Variables;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DocMaker.Forms
{
	public class FormSources : Form
	{
		private IContainer components;
		private DataGridView gridSources;
		private DataGridViewTextBoxColumn colPath;
		private MenuStrip menuMain;
		private ToolStripMenuItem menuItemUpdate;
		private ToolStripMenuItem menuItemChange;
		private ToolStripMenuItem menuItemBreak;
		private ToolStripMenuItem menuItemDelete;
		public FormSources()
		{
			InitializeComponent();
			FillTable();
		}
		/// <summary>
		/// Clears the grid before refilling it from a new WordDoc, so calling it after each action
		/// never duplicates rows.
		/// </summary>
		private void FillTable()
		{
			gridSources.Rows.Clear();
			foreach (string path in new WordDoc().SourcesLink())
			{
				gridSources.Rows.Add(path);
			}
		}
		/// <summary>
		/// Путь к выбранному источнику или null, если ничего не выбрано
		/// </summary>
		private string SelectedSource()
		{
			// MultiSelect is off and whole rows are selected, so at most one row is read here.
			if (gridSources.SelectedRows.Count == 0)
			{
				MessageBox.Show("Выберите источник", "Источники данных", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return null;
			}
			return gridSources.SelectedRows[0].Cells[0].Value.ToString();
		}
		private void UpdateSource(object sender, EventArgs e)
		{
			string path = SelectedSource();
			if (path == null)
			{
				return;
			}
			if (!File.Exists(path))
			{
				MessageBox.Show("Не найден файл " + path, "Источники данных", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			new Source(path).Update();
			new WordDoc().UpdateFields();
			FillTable();
		}
		private void ChangeSource(object sender, EventArgs e)
		{
			string path = SelectedSource();
			if (path == null)
			{
				return;
			}
			using (OpenFileDialog fd = new OpenFileDialog
			{
				Filter = "Excel file (*.xls*)|*.xls*",
				RestoreDirectory = true
			})
			{
				// Cancelling the dialog leaves the source and the grid as they were.
				if (fd.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				new Source(path).ChangeSource(fd.FileName);
			}
			FillTable();
		}
		private void BreakSource(object sender, EventArgs e)
		{
			string path = SelectedSource();
			if (path == null)
			{
				return;
			}
			// Variables keep their values and become document variables.
			new Source(path).Break();
			FillTable();
		}
		private void DeleteSource(object sender, EventArgs e)
		{
			string path = SelectedSource();
			if (path == null)
			{
				return;
			}
			// Any answer but Yes leaves the variables in place.
			if (MessageBox.Show("Удалить все переменные источника " + path + "?\nЭто действие невозможно будет отменить",
				"Источники данных", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			new Source(path).Delete();
			new WordDoc().UpdateFields();
			FillTable();
		}
		private void FormSources_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is set, so Escape reaches the form even while the grid has focus.
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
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
			gridSources = new DataGridView();
			colPath = new DataGridViewTextBoxColumn();
			menuMain = new MenuStrip();
			menuItemUpdate = new ToolStripMenuItem();
			menuItemChange = new ToolStripMenuItem();
			menuItemBreak = new ToolStripMenuItem();
			menuItemDelete = new ToolStripMenuItem();
			((ISupportInitialize)gridSources).BeginInit();
			menuMain.SuspendLayout();
			SuspendLayout();
			gridSources.AllowUserToAddRows = false;
			gridSources.AllowUserToDeleteRows = false;
			gridSources.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			gridSources.BackgroundColor = Color.White;
			gridSources.Columns.AddRange(colPath);
			gridSources.Location = new Point(12, 27);
			gridSources.MultiSelect = false;
			gridSources.Name = "gridSources";
			gridSources.ReadOnly = true;
			gridSources.RowHeadersVisible = false;
			gridSources.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			gridSources.Size = new Size(560, 262);
			gridSources.TabIndex = 0;
			colPath.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			colPath.HeaderText = "Файл источника";
			colPath.Name = "colPath";
			colPath.ReadOnly = true;
			menuMain.Items.AddRange(new ToolStripItem[] { menuItemUpdate, menuItemChange, menuItemBreak, menuItemDelete });
			menuMain.Location = new Point(0, 0);
			menuMain.Name = "menuMain";
			menuMain.Size = new Size(584, 24);
			menuMain.TabIndex = 1;
			menuItemUpdate.Name = "menuItemUpdate";
			menuItemUpdate.Text = "Обновить";
			menuItemUpdate.Click += new EventHandler(UpdateSource);
			menuItemChange.Name = "menuItemChange";
			menuItemChange.Text = "Изменить источник";
			menuItemChange.Click += new EventHandler(ChangeSource);
			menuItemBreak.Name = "menuItemBreak";
			menuItemBreak.Text = "Разорвать связь";
			menuItemBreak.Click += new EventHandler(BreakSource);
			menuItemDelete.Name = "menuItemDelete";
			menuItemDelete.Text = "Удалить переменные";
			menuItemDelete.Click += new EventHandler(DeleteSource);
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(584, 301);
			Controls.Add(gridSources);
			Controls.Add(menuMain);
			KeyPreview = true;
			MainMenuStrip = menuMain;
			Name = "FormSources";
			Text = "Источники данных";
			KeyDown += new KeyEventHandler(FormSources_KeyDown);
			((ISupportInitialize)gridSources).EndInit();
			menuMain.ResumeLayout(false);
			menuMain.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
