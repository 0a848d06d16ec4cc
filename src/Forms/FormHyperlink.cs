/*
 * Shows a Word add-in window that lists the active document's hyperlink fields in a grid and acts
 * on the selected rows. The hyperlink fields are stored in a dictionary under sequential integer
 * keys, and each grid row carries its key in a hidden column so that menu handlers can map rows
 * back to Field objects. Reading a field's visible text requires selecting it in Word. Removal
 * handlers change the document and the dictionary, then redraw the grid without rescanning the
 * document, so keys stay stable until the list is refreshed.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace DocMaker.Forms
{
	public class FormHyperlink : Form
	{
		private readonly Microsoft.Office.Interop.Word.Application Application = Globals.ThisAddIn.Application;
		/// <summary>
		/// Filled by GetLinks with keys 0, 1, 2… in document order; a removed key is not reused
		/// until the next scan.
		/// </summary>
		private readonly Dictionary<int, Field> Fields = new Dictionary<int, Field>();
		private IContainer components;
		private DataGridView gridVariables;
		private MenuStrip menuMain;
		private ToolStripMenuItem menuItemUpdate;
		private ToolStripMenuItem menuItemLink;
		private ToolStripMenuItem menuItemDelete;
		private ToolStripMenuItem menuItemRemoveLink;
		private ToolStripMenuItem menuItemRemoveLinkWithText;
		private ToolStripMenuItem menuItemLinkTo;
		private ToolStripMenuItem menuItemSelect;
		private DataGridViewTextBoxColumn colKey;
		private DataGridViewTextBoxColumn colName;
		private DataGridViewLinkColumn colLink;
		private ToolStripMenuItem tsmiSelectAll;
		public FormHyperlink()
		{
			InitializeComponent();
			GetLinks();
			FillTable();
		}
		private void GetLinks()
		{
			// Only hyperlink fields advance the key, so fields [TOC, HYPERLINK, HYPERLINK] give
			// the two links keys 0 and 1.
			int key = 0;
			Fields.Clear();
			foreach (Field field in Application.ActiveDocument.Fields)
			{
				if (field.Type == WdFieldType.wdFieldHyperlink)
				{
					Fields.Add(key, field);
					key++;
				}
			}
		}
		private void FillTable()
		{
			gridVariables.Rows.Clear();
			// Saved because each field.Select() below moves the user's selection; it is restored
			// after the loop.
			Range range = Application.Selection.Range;
			foreach (int key in Fields.Keys)
			{
				Field field = Fields[key];
				field.Select();
				// Turns a field code such as HYPERLINK "C:\\docs\\a.doc" into C:\docs\a.doc.
				string address = field.Code.Text.Replace("HYPERLINK", "").Trim().Replace("\"", "")
					.Replace("\\\\", "\\");
				// The display text is read from the current selection, which is the field just
				// selected.
				gridVariables.Rows.Add(key, Application.Selection.Range.Text, address);
			}
			range.Select();
		}
		private void UpdateGrid(object sender, EventArgs e)
		{
			GetLinks();
			FillTable();
		}
		private void RemoveLink(object sender, EventArgs e)
		{
			if (gridVariables.Rows.Count == 0)
			{
				return;
			}
			if (gridVariables.SelectedRows.Count == 0)
			{
				return;
			}
			string text = "";
			try
			{
				foreach (DataGridViewRow selectedRow in gridVariables.SelectedRows)
				{
					text = gridVariables["colName", selectedRow.Index].Value.ToString();
					int key = int.Parse(gridVariables["colKey", selectedRow.Index].Value.ToString());
					Fields[key].Select();
					// Deleting the Hyperlink objects removes the link but leaves its text in the
					// document.
					foreach (Hyperlink link in Application.Selection.Range.Hyperlinks)
					{
						link.Delete();
					}
					// Dropping the key keeps FillTable from selecting a field that no longer acts
					// as a link.
					Fields.Remove(key);
				}
				FillTable();
			}
			catch
			{
				// Rows processed before the failure stay removed; the message names the row that
				// was being handled.
				MessageBox.Show("Ошибка при переходе " + text);
			}
		}
		private void RemoveLinkWithText(object sender, EventArgs e)
		{
			if (gridVariables.Rows.Count == 0)
			{
				return;
			}
			if (gridVariables.SelectedRows.Count == 0)
			{
				return;
			}
			string text = "";
			try
			{
				foreach (DataGridViewRow selectedRow in gridVariables.SelectedRows)
				{
					text = gridVariables["colName", selectedRow.Index].Value.ToString();
					int key = int.Parse(gridVariables["colKey", selectedRow.Index].Value.ToString());
					Fields[key].Select();
					// Deletes the whole selected field, text included.
					Application.Selection.Delete(Type.Missing, Type.Missing);
					Fields.Remove(key);
				}
				FillTable();
			}
			catch
			{
				MessageBox.Show("Ошибка при переходе " + text);
			}
		}
		private void LinkTo(object sender, EventArgs e)
		{
			if (gridVariables.Rows.Count == 0)
			{
				return;
			}
			if (gridVariables.SelectedRows.Count == 0)
			{
				return;
			}
			string str = "";
			try
			{
				DataGridViewRow row = gridVariables.SelectedRows[0];
				str = gridVariables["colLink", row.Index].Value.ToString();
				int key = int.Parse(gridVariables["colKey", row.Index].Value.ToString());
				// Only the first hyperlink in the field's result is followed.
				foreach (Hyperlink link in Fields[key].Result.Hyperlinks)
				{
					link.Follow();
					break;
				}
			}
			catch
			{
				MessageBox.Show("Ошибка при переходе " + str);
			}
		}
		private void SelectLink(object sender, EventArgs e)
		{
			if (gridVariables.Rows.Count == 0)
			{
				return;
			}
			if (gridVariables.SelectedRows.Count == 0)
			{
				return;
			}
			string text = "";
			try
			{
				DataGridViewRow row = gridVariables.SelectedRows[0];
				text = gridVariables["colName", row.Index].Value.ToString();
				int key = int.Parse(gridVariables["colKey", row.Index].Value.ToString());
				Fields[key].Select();
			}
			catch
			{
				MessageBox.Show("Ошибка при переходе " + text);
			}
		}
		private void FormHyperlink_KeyDown(object sender, KeyEventArgs e)
		{
			// Works from any control because KeyPreview is set on the form.
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}
		private void SelectAll(object sender, EventArgs e)
		{
			// Lets the removal commands act on every listed link at once.
			foreach (DataGridViewRow row in gridVariables.Rows)
			{
				row.Selected = true;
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
		/// <summary>
		/// The hidden colKey column holds the dictionary key, and FullRowSelect makes clicks fill
		/// SelectedRows, which every handler reads.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormHyperlink));
			gridVariables = new DataGridView();
			colKey = new DataGridViewTextBoxColumn();
			colName = new DataGridViewTextBoxColumn();
			colLink = new DataGridViewLinkColumn();
			menuMain = new MenuStrip();
			menuItemUpdate = new ToolStripMenuItem();
			menuItemLink = new ToolStripMenuItem();
			menuItemLinkTo = new ToolStripMenuItem();
			menuItemSelect = new ToolStripMenuItem();
			tsmiSelectAll = new ToolStripMenuItem();
			menuItemDelete = new ToolStripMenuItem();
			menuItemRemoveLink = new ToolStripMenuItem();
			menuItemRemoveLinkWithText = new ToolStripMenuItem();
			((ISupportInitialize)gridVariables).BeginInit();
			menuMain.SuspendLayout();
			SuspendLayout();
			gridVariables.AllowUserToAddRows = false;
			gridVariables.AllowUserToDeleteRows = false;
			gridVariables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			gridVariables.BackgroundColor = Color.White;
			gridVariables.Columns.AddRange(colKey, colName, colLink);
			gridVariables.Location = new Point(12, 27);
			gridVariables.Name = "gridVariables";
			gridVariables.ReadOnly = true;
			gridVariables.RowHeadersVisible = false;
			gridVariables.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			gridVariables.Size = new Size(664, 453);
			gridVariables.TabIndex = 19;
			colKey.HeaderText = "Id";
			colKey.Name = "colKey";
			colKey.ReadOnly = true;
			colKey.Visible = false;
			colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			colName.FillWeight = 120f;
			colName.HeaderText = "Текст";
			colName.Name = "colName";
			colName.ReadOnly = true;
			colLink.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			colLink.FillWeight = 450f;
			colLink.HeaderText = "Ссылка";
			colLink.Name = "colLink";
			colLink.ReadOnly = true;
			colLink.Resizable = DataGridViewTriState.True;
			colLink.SortMode = DataGridViewColumnSortMode.Automatic;
			menuMain.Items.AddRange(new ToolStripItem[] { menuItemUpdate, menuItemLink, tsmiSelectAll, menuItemDelete });
			menuMain.Location = new Point(0, 0);
			menuMain.Name = "menuMain";
			menuMain.Size = new Size(688, 24);
			menuMain.TabIndex = 20;
			menuMain.Text = "menuStrip1";
			menuItemUpdate.Image = (Image)resources.GetObject("menuItemUpdate.Image");
			menuItemUpdate.Name = "menuItemUpdate";
			menuItemUpdate.Size = new Size(131, 20);
			menuItemUpdate.Text = "Обновить список";
			menuItemUpdate.Click += new EventHandler(UpdateGrid);
			menuItemLink.DropDownItems.AddRange(new ToolStripItem[] { menuItemLinkTo, menuItemSelect });
			menuItemLink.Image = (Image)resources.GetObject("menuItemLink.Image");
			menuItemLink.Name = "menuItemLink";
			menuItemLink.Size = new Size(82, 20);
			menuItemLink.Text = "Перейти";
			menuItemLinkTo.Name = "menuItemLinkTo";
			menuItemLinkTo.Size = new Size(191, 22);
			menuItemLinkTo.Text = "Перейти по ссылке";
			menuItemLinkTo.Click += new EventHandler(LinkTo);
			menuItemSelect.Name = "menuItemSelect";
			menuItemSelect.Size = new Size(191, 22);
			menuItemSelect.Text = "Перейти в документе";
			menuItemSelect.Click += new EventHandler(SelectLink);
			tsmiSelectAll.Image = (Image)resources.GetObject("tsmiSelectAll.Image");
			tsmiSelectAll.Name = "tsmiSelectAll";
			tsmiSelectAll.Size = new Size(103, 20);
			tsmiSelectAll.Text = "Выбрать все";
			tsmiSelectAll.Click += new EventHandler(SelectAll);
			menuItemDelete.DropDownItems.AddRange(new ToolStripItem[] { menuItemRemoveLink, menuItemRemoveLinkWithText });
			menuItemDelete.Image = (Image)resources.GetObject("menuItemDelete.Image");
			menuItemDelete.Name = "menuItemDelete";
			menuItemDelete.Size = new Size(79, 20);
			menuItemDelete.Text = "Удалить";
			menuItemRemoveLink.Name = "menuItemRemoveLink";
			menuItemRemoveLink.Size = new Size(217, 22);
			menuItemRemoveLink.Text = "Удалить только ссылку";
			menuItemRemoveLink.Click += new EventHandler(RemoveLink);
			menuItemRemoveLinkWithText.Name = "menuItemRemoveLinkWithText";
			menuItemRemoveLinkWithText.Size = new Size(217, 22);
			menuItemRemoveLinkWithText.Text = "Удалить ссылку и ее текст";
			menuItemRemoveLinkWithText.Click += new EventHandler(RemoveLinkWithText);
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(688, 492);
			Controls.Add(gridVariables);
			Controls.Add(menuMain);
			DoubleBuffered = true;
			Icon = (Icon)resources.GetObject("$this.Icon");
			KeyPreview = true;
			Name = "FormHyperlink";
			Text = "Менеджер гиперссылок";
			KeyDown += new KeyEventHandler(FormHyperlink_KeyDown);
			((ISupportInitialize)gridVariables).EndInit();
			menuMain.ResumeLayout(false);
			menuMain.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
