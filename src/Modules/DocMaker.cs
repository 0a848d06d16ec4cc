/*
 * Word add-in commands that act on the user's current selection. ImageProcessing walks the
 * selection's pictures or charts, inline shapes first and then floating shapes, reporting each
 * item to a Progress dialog that can stop the run. With that pattern it saves pictures to a folder
 * through the clipboard, deletes them, turns charts into pictures, resizes them and crops them.
 * The save folder is asked for only when first needed, through SelectFolder, and is kept in a
 * SaveState passed by reference. CorporateStyle applies font, break, highlight and paragraph-flag
 * changes straight to the selection.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using MS.ProgressBar;
using Office = Microsoft.Office.Core;
using System.IO;
using DocMaker.Utilites;

namespace DocMaker.Modules
{
	class ImageProcessing
	{
		private readonly Microsoft.Office.Interop.Word.Application Application = Globals.ThisAddIn.Application;
		/// <summary>
		/// Captured when the object is built, so every method works on the range that was selected
		/// then, even after the methods below move the selection.
		/// </summary>
		private readonly Range Range = Globals.ThisAddIn.Application.Selection.Range;

		/// <summary>
		/// Carries the chosen save folder between the two loops of SaveToImage and SelectFolder;
		/// being a struct, it must be passed by ref for the chosen path to reach the caller.
		/// </summary>
		private struct SaveState
		{
			public ImageProcessing owner;
			public string path;
		}

		public void SaveToImage()
		{
			// Writes whatever bitmap is on the clipboard to fileName; if the clipboard holds no
			// bitmap, nothing is written and no error is raised.
			void ClipToFile(string fileName)
			{
				IDataObject dO = Clipboard.GetDataObject();

				if (dO != null)
				{
					if (dO.GetDataPresent(DataFormats.Bitmap))
					{
						using (Image image = (Image)dO.GetData(DataFormats.Bitmap, true))
						using (Bitmap bmp = new Bitmap(image))
						{
							bmp.Save(fileName);
						}
					}
				}
			}

			SaveState state;
			state.owner = this;
			// An empty path makes Directory.Exists false, so the first picture found triggers the
			// folder prompt; selections without pictures never show it.
			state.path = "";
			int i = 0;

			// The total is inline plus floating shapes, and i keeps counting across both loops, so
			// with 3 inline and 2 floating items the labels run from 1 to 5.
			Progress progress = new Progress("Сохранение изображений", Range.InlineShapes.Count + Range.ShapeRange.Count, new WinHwnd());
			foreach (InlineShape item in Range.InlineShapes)
			{
				i++;
				// A false result from TaskStart means the run is stopped; the method returns at
				// once.
				if (!progress.TaskStart(string.Format("Обработка элемента {0}", i)))
				{
					return;
				}
				if (item.Type == WdInlineShapeType.wdInlineShapePicture)
				{
					// Once a folder has been chosen and exists, this prompt is skipped for the
					// rest of the run; cancelling the dialog ends the whole operation.
					if (!Directory.Exists(state.path) && !SelectFolder(ref state))
					{
						progress.Finish();
						return;
					}

					// Copying goes through the selection, so the item must be selected first.
					// Converting to a floating shape gives a Name for the file, and converting
					// back returns it to the text flow.
					item.Select();
					Application.Selection.CopyAsPicture();
					Shape shape = item.ConvertToShape();
					ClipToFile(state.path + "\\" + shape.Name + ".bmp");
					shape.ConvertToInlineShape();
				}
			}
			foreach (Shape item in Range.ShapeRange)
			{
				i++;
				if (!progress.TaskStart(string.Format("Обработка элемента {0}", i)))
				{
					return;
				}
				if (item.Type == Office.MsoShapeType.msoPicture)
				{
					if (!Directory.Exists(state.path) && !SelectFolder(ref state))
					{
						progress.Finish();
						return;
					}
					item.Select();
					Application.Selection.CopyAsPicture();
					ClipToFile(state.path + "\\" + item.Name + ".bmp");
				}
			}
			// Restores the original selection, which item.Select() replaced.
			Range.Select();
			progress.Finish();
		}
		public void Delete()
		{
			int i = 0;

			Progress progress = new Progress("Удаление изображений", Range.InlineShapes.Count + Range.ShapeRange.Count, new WinHwnd());
			// Word's collections shrink as items are deleted, so each loop runs over a copy of its collection.
			foreach (InlineShape item in Range.InlineShapes.Cast<InlineShape>().ToList())
			{
				i++;
				if (!progress.TaskStart(string.Format("Обработка элемента {0}", i)))
				{
					return;
				}
				// Only pictures are deleted; other inline shapes in the selection are counted for
				// progress but left alone.
				if (item.Type == WdInlineShapeType.wdInlineShapePicture)
				{
					item.Delete();
				}
			}
			foreach (Shape item in Range.ShapeRange.Cast<Shape>().ToList())
			{
				i++;
				if (!progress.TaskStart(string.Format("Обработка элемента {0}", i)))
				{
					return;
				}
				if (item.Type == Office.MsoShapeType.msoPicture)
				{
					item.Delete();
				}
			}
			progress.Finish();
		}
		public void ChartToImage()
		{
			int i = 0;

			Progress progress = new Progress("Преобразование диаграмм в рисунки", Range.InlineShapes.Count + Range.ShapeRange.Count, new WinHwnd());
			foreach (InlineShape item in Range.InlineShapes)
			{
				i++;
				if (!progress.TaskStart(string.Format("Обработка элемента {0}", i)))
				{
					return;
				}
				if (item.Type == WdInlineShapeType.wdInlineShapeChart)
				{
					// The selected chart is then cut and pasted back with wdChartPicture, so a
					// picture takes its place in the document.
					item.Chart.Copy();
					item.Select();
					Application.Selection.Cut();
					Application.Selection.PasteAndFormat(WdRecoveryType.wdChartPicture);
				}
			}
			foreach (Shape item in Range.ShapeRange)
			{
				i++;
				if (!progress.TaskStart(string.Format("Обработка элемента {0}", i)))
				{
					return;
				}
				if (item.Type == Office.MsoShapeType.msoChart)
				{
					item.Select();
					Application.Selection.Cut();
					Application.Selection.PasteAndFormat(WdRecoveryType.wdChartPicture);
				}
			}
			progress.Finish();
		}
		/// <summary>
		/// Sizes are in points. With saveProp the aspect ratio is locked, so the second dimension
		/// assigned decides the final size and the first is recomputed from it.
		/// </summary>
		public void ChangeSize(float width, float height, bool saveProp = true, bool priorityHeight = true, bool cut = false)
		{
			int i = 0;

			Progress progress = new Progress("Изменение размеров изображений", Range.InlineShapes.Count + Range.ShapeRange.Count, new WinHwnd());
			foreach (InlineShape item in Range.InlineShapes)
			{
				i++;
				if (!progress.TaskStart(string.Format("Обработка элемента {0}", i)))
				{
					return;
				}
				if (item.Type == WdInlineShapeType.wdInlineShapePicture)
				{
					try
					{
						// A failure here shows a message and sizing still goes on with the
						// previous lock setting.
						item.LockAspectRatio = saveProp ? Office.MsoTriState.msoTrue : Office.MsoTriState.msoFalse;
					}
					catch (Exception)
					{
						MessageBox.Show("Возникла ошибка установки пропорций изображения.\nПожалуйста, пришлите нам пример с файлом на почту support@vendor.example\nМы попытаемся разобраться в причине.");
					}
					// Example with target 100×50 and a locked 400×100 picture: width 100 gives
					// height 25, then height 50 gives width 200; with cut, w = 100 and 50 points
					// are cropped from each side.
					if (priorityHeight)
					{
						item.Width = width;
						item.Height = height;
						if (cut && item.Width > width)
						{
							float w = item.Width - width;
							item.PictureFormat.CropLeft = w / 2;
							item.PictureFormat.CropRight = w / 2;
						}
					}
					else
					{
						// Mirror of the branch above: width is assigned last and wins, and any
						// excess height is split between top and bottom crop.
						item.Height = height;
						item.Width = width;
						if (cut && item.Height > height)
						{
							float h = item.Height - height;
							item.PictureFormat.CropTop = h / 2;
							item.PictureFormat.CropBottom = h / 2;
						}
					}
				}
			}
			foreach (Shape item in Range.ShapeRange)
			{
				i++;
				if (!progress.TaskStart(string.Format("Обработка элемента {0}", i)))
				{
					return;
				}
				// Floating pictures ignore priorityHeight: width then height are always assigned,
				// and with cut both excess width and excess height are cropped evenly.
				if (item.Type == Office.MsoShapeType.msoPicture)
				{
					item.LockAspectRatio = saveProp ? Office.MsoTriState.msoTrue : Office.MsoTriState.msoFalse;
					item.Width = width;
					item.Height = height;
					if (cut)
					{
						if (item.Width > width)
						{
							float w = item.Width - width;
							item.PictureFormat.CropLeft = w / 2;
							item.PictureFormat.CropRight = w / 2;
						}
						if (item.Height > height)
						{
							float h = item.Height - height;
							item.PictureFormat.CropTop = h / 2;
							item.PictureFormat.CropBottom = h / 2;
						}
					}
				}
			}
			progress.Finish();
		}
		/// <summary>
		/// Margins are given in centimeters and converted to points; each crop value replaces the
		/// one already set rather than adding to it.
		/// </summary>
		public void Cut(float top, float bottom, float left, float right)
		{
			int i = 0;

			Progress progress = new Progress("Обрезка изображений изображений", Range.InlineShapes.Count + Range.ShapeRange.Count, new WinHwnd());
			foreach (InlineShape item in Range.InlineShapes)
			{
				i++;
				if (!progress.TaskStart(string.Format("Обработка элемента {0}", i)))
				{
					return;
				}
				if (item.Type == WdInlineShapeType.wdInlineShapePicture)
				{
					item.PictureFormat.CropTop = Application.CentimetersToPoints(top);
					item.PictureFormat.CropBottom = Application.CentimetersToPoints(bottom);
					item.PictureFormat.CropLeft = Application.CentimetersToPoints(left);
					item.PictureFormat.CropRight = Application.CentimetersToPoints(right);
				}
			}
			foreach (Shape item in Range.ShapeRange)
			{
				i++;
				if (!progress.TaskStart(string.Format("Обработка элемента {0}", i)))
				{
					return;
				}
				if (item.Type == Office.MsoShapeType.msoPicture)
				{
					item.PictureFormat.CropTop = Application.CentimetersToPoints(top);
					item.PictureFormat.CropBottom = Application.CentimetersToPoints(bottom);
					item.PictureFormat.CropLeft = Application.CentimetersToPoints(left);
					item.PictureFormat.CropRight = Application.CentimetersToPoints(right);
				}
			}
			progress.Finish();
		}

		private bool SelectFolder(ref SaveState state)
		{
			// Folder picker that opens in the active document's folder.
			Office.FileDialog fileDialog = Application.FileDialog[Office.MsoFileDialogType.msoFileDialogFolderPicker];
			fileDialog.Title = "Выберите папку для сохранения изображений";
			fileDialog.ButtonName = "Выбрать папку";
			fileDialog.InitialFileName = Application.ActiveDocument.Path;

			// Show returns 0 when the dialog is cancelled; otherwise the first selected folder is
			// stored in the caller's state.
			switch (fileDialog.Show())
			{
				case 0:
					return false;
				default:
					state.path = fileDialog.SelectedItems.Item(1);
					return true;
			}
		}
	}
	class CorporateStyle
	{
		private readonly Microsoft.Office.Interop.Word.Application Application = Globals.ThisAddIn.Application;
		/// <summary>
		/// Captured when the object is built; every method changes this selection.
		/// </summary>
		private readonly Selection Selection = Globals.ThisAddIn.Application.Selection;

		public void FontGrow()
		{
			Selection.Font.Grow();
		}
		public void FontShrink()
		{
			Selection.Font.Shrink();
		}
		public void FontChange()
		{
			FontDialog fDialog = new FontDialog
			{
				ShowColor = true,
				Color = Color.Black
			};
			if (fDialog.ShowDialog() == DialogResult.Cancel)
			{
				return;
			}
			Selection.Font.Name = fDialog.Font.Name;
			Selection.Font.Size = fDialog.Font.Size;
			// Word stores color as R + 256·G + 65536·B, so pure blue (0,0,255) becomes 16711680
			// and pure red becomes 255.
			Selection.Font.Color = (WdColor)(fDialog.Color.R + 256 * fDialog.Color.G + 65536 * fDialog.Color.B);
			// Convert.ToInt32 turns the dialog's booleans into 1 or 0 for Word's integer flags.
			Selection.Font.Bold = Convert.ToInt32(fDialog.Font.Bold);
			Selection.Font.Italic = Convert.ToInt32(fDialog.Font.Italic);
			Selection.Font.Underline = (fDialog.Font.Underline ? WdUnderline.wdUnderlineSingle : WdUnderline.wdUnderlineNone);
			Selection.Font.StrikeThrough = Convert.ToInt32(fDialog.Font.Strikeout);
		}
		public void PageBreak()
		{
			Selection.InsertBreak(WdBreakType.wdPageBreak);
		}
		public void InsertBreakEvenPage()
		{
			Selection.InsertBreak(WdBreakType.wdSectionBreakEvenPage);
		}
		public void InsertBreakOddPage()
		{
			Selection.InsertBreak(WdBreakType.wdSectionBreakOddPage);
		}
		public void InsertBreakContinuous()
		{
			Selection.InsertBreak(WdBreakType.wdSectionBreakContinuous);
		}
		public void InsertBreakNextPage()
		{
			Selection.InsertBreak(WdBreakType.wdSectionBreakNextPage);
		}
		public void HighlightColorYellow()
		{
			// Setting the default as well makes this color the one Word's own highlight command
			// uses next.
			Application.Options.DefaultHighlightColorIndex = WdColorIndex.wdYellow;
			Selection.Range.HighlightColorIndex = WdColorIndex.wdYellow;
		}
		public void HighlightColorGreen()
		{
			Application.Options.DefaultHighlightColorIndex = WdColorIndex.wdBrightGreen;
			Selection.Range.HighlightColorIndex = WdColorIndex.wdBrightGreen;
		}
		public void HighlightColorRed()
		{
			Application.Options.DefaultHighlightColorIndex = WdColorIndex.wdRed;
			Selection.Range.HighlightColorIndex = WdColorIndex.wdRed;
		}
		public void HighlightColorBlue()
		{
			Application.Options.DefaultHighlightColorIndex = WdColorIndex.wdBlue;
			Selection.Range.HighlightColorIndex = WdColorIndex.wdBlue;
		}
		public void HighlightColorTurquoise()
		{
			Application.Options.DefaultHighlightColorIndex = WdColorIndex.wdTurquoise;
			Selection.Range.HighlightColorIndex = WdColorIndex.wdTurquoise;
		}
		public void HighlightColorPink()
		{
			Application.Options.DefaultHighlightColorIndex = WdColorIndex.wdPink;
			Selection.Range.HighlightColorIndex = WdColorIndex.wdPink;
		}
		public void HighlightColorNoHighlight()
		{
			// wdAuto has the value 0, the same as no highlight, so this clears highlighting.
			Application.Options.DefaultHighlightColorIndex = WdColorIndex.wdAuto;
			Selection.Range.HighlightColorIndex = WdColorIndex.wdAuto;
		}
		public void TextWithNext()
		{
			// Word reports true as -1; any other value, including the mixed-state value for a
			// selection whose paragraphs differ, is switched on, and only -1 is switched off.
			Selection.ParagraphFormat.KeepWithNext = Selection.ParagraphFormat.KeepWithNext == -1 ? 0 : -1;
		}
		public void PageBreakBefore()
		{
			// Same toggle rule as TextWithNext: -1 becomes 0, anything else becomes -1.
			Selection.ParagraphFormat.PageBreakBefore = Selection.ParagraphFormat.PageBreakBefore == -1 ? 0 : -1;
		}
	}
}
