using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DocMaker.Modules.ImageHelper;
using DocMaker.Utilites;
using MS.ProgressBar;
using Word = Microsoft.Office.Interop.Word;

namespace DocMaker.Modules
{
	/// <summary>
	/// Класс импорта изображений в документ Word
	/// Поддержка форматов bmp, jpeg, jpg, png, jfif, gif
	/// </summary>
	public class ImageImport
	{
		public enum ImportTypes
		{
			OnlyFolder,
			IncludeSubFolder
		}
		public enum LabelTypes
		{
			NoLabel,
			FileName,
			FolderName,
			FolderAndFile,
			Order
		}

		public enum LabelLocations
		{
			Top,
			Bottom
		}
		readonly string[] imgExtentions = new[] { "bmp", "jpeg", "jpg", "png", "jfif", "gif" };

		#region Свойства

		/// <summary>
		/// Папка с изображениями
		/// </summary>
		public string Folder { get; set; }
		/// <summary>
		/// Тип импорта изображений
		/// </summary>
		public ImportTypes ImportType { get; set; }
		/// <summary>
		/// Тип подписи под изображением
		/// </summary>
		public LabelTypes LabelType { get; set; }
		/// <summary>
		/// Расположение подписей относительно картинок
		/// </summary>
		public LabelLocations LabelLocation { get; set; }
		/// <summary>
		/// Количество колонок таблицы. Количество строк вычисляется автоматически
		/// </summary>
		public int ColumnCount { get; set; } = 2;
		/// <summary>
		/// Символ разделитель между подписями папки и изображения
		/// </summary>
		public string LabelSeparator { get; set; } = "_";
		/// <summary>
		/// Префикс подписи к файлу
		/// </summary>
		public string LabelPrefix { get; set; } = "Рисунок";
		/// <summary>
		/// Нужно ли сжимать изображения
		/// </summary>
		public bool ImgCompress { get; set; }

		#endregion //Свойства

		/// <summary>
		/// Вставка изображений в документ в виде таблицы
		/// </summary>
		public void InsertToWord()
		{
			var images = GetImages();
			if (images.Count == 0) {
				MessageBox.Show("В выбранной директории нет файлов изоражений", "Импорт изображений", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			var activeDoc = Globals.ThisAddIn.Application.ActiveDocument;

			var addrange = Globals.ThisAddIn.Application.Selection.Range;

			
			// Количество строк
			var rowCount = (int)Math.Ceiling((decimal)images.Count / ColumnCount);

			// К количеству строк прибавим 1 - подпись
			var k = 2;

			if (LabelType == LabelTypes.NoLabel) {
				k = 1;
			}

			// With labels each image takes a pair of rows, picture plus caption; 5 images in 2
			// columns give 3 image rows and 6 table rows.
			rowCount = rowCount * k;

			// Добавим таблицу
			Word.Table mainTable = activeDoc.Tables.Add(addrange, rowCount, ColumnCount);

			// Установка удачного положения таблицы
			mainTable.Range.ParagraphFormat.Alignment = Word.WdParagraphAlignment.wdAlignParagraphCenter;
			mainTable.Range.Cells.VerticalAlignment = Word.WdCellVerticalAlignment.wdCellAlignVerticalCenter;

			// мы будем выводить прогресс в отдельном окне, так как
			// заметно замедляется работа Word-а
			Progress pb = new Progress("Импорт изображений", images.Count, new WinHwnd(), 0, 1);

			try {
				// Индекс текущего файла
				int currentFile = 0;
				// The loop variable advances by k per pass: 1 here and k-1 at the end of the body,
				// so j always points at the first row of a pair.
				for (int j = 0; j < rowCount; j++) {
					// Добавление элементов в таблицу
					for (int i = 0; i < ColumnCount; i++) {
						// A false result means the progress window stopped the task; the return
						// still runs the finally block, so the window is closed.
						if (!pb.TaskStart($"Вставка изображения №{currentFile+1}", 1)) { return; }
						
						string labelText = "";
						// Папка содержащая текущий файл
						var currentFolder = new DirectoryInfo(Path.GetDirectoryName(images[currentFile])).Name;

						// Установка названия файла
						switch (LabelType) {
							case LabelTypes.NoLabel:
								labelText = "";
								break;
							case LabelTypes.FileName:
								labelText = Path.GetFileNameWithoutExtension(images[currentFile]);
								break;
							case LabelTypes.FolderName:
								labelText = currentFolder;
								break;
							case LabelTypes.FolderAndFile:
								labelText = currentFolder + LabelSeparator + Path.GetFileNameWithoutExtension(images[currentFile]);
								break;
							case LabelTypes.Order:
								labelText = LabelPrefix + (currentFile+1);
								break;
						}

						// Индекс строки с изображением
						var rowIndexIsFile = 1;

						// Если есть подписи, то установить текст
						if(LabelType != LabelTypes.NoLabel) {

							// Индекс строки с текстом
							var rowIndexIsText = LabelLocation == LabelLocations.Top ? 1 : 2;
							// Within a pair the caption row and the picture row swap places, both
							// counted from j, depending on where the caption goes.
							rowIndexIsFile = LabelLocation == LabelLocations.Top ? 2 : 1;

							// Что бы подпись всегда была на одной странице с файлом,
							// установим параметр включения абзаца с таблицей
							if(LabelLocation == LabelLocations.Top) {
								// KeepWithNext is set on the upper row of the pair, so Word keeps
								// the caption and its picture on one page.
								mainTable.Cell(j + rowIndexIsText, i + 1).Range.ParagraphFormat.KeepWithNext = -1;
							} else {
								mainTable.Cell(j + rowIndexIsFile, i + 1).Range.ParagraphFormat.KeepWithNext = -1;
							}
							mainTable.Cell(j + rowIndexIsText, i + 1).Range.Text = labelText;
						}

						// Если включено сжатие изображений
						if (ImgCompress) {
							// The picture is scaled to the cell width in centimetres before it is
							// compressed.
							var width = Globals.ThisAddIn.Application.PointsToCentimeters(mainTable.Cell(j + rowIndexIsFile, i + 1).Width);
							// Every intermediate picture is disposed, and the source file is released.
							using (var source = Image.FromFile(images[currentFile]))
							using (var resized = ImageCompressor.ResizeImage(source, width))
							using (var img = ImageCompressor.CompressImage(resized, 20))
							{
								// The temporary JPEG is needed only until AddPicture has embedded
								// it, so it is deleted straight after.
								var imgPath = Path.GetTempFileName();
								using (var bmp = new Bitmap(img))
									bmp.Save(imgPath, System.Drawing.Imaging.ImageFormat.Jpeg);

								mainTable.Cell(j + rowIndexIsFile, i + 1).Range.InlineShapes.AddPicture(imgPath);
								File.Delete(imgPath);
							}
						} else {
							mainTable.Cell(j + rowIndexIsFile, i + 1).Range.InlineShapes.AddPicture(images[currentFile]);
						}


						currentFile++;

						// When the images run out partway through a row, the rest of the row stays
						// empty, and the outer loop ends by its row bound.
						if(currentFile == images.Count) {
							break;
						}

					}

					j += k-1;
				}
				return;
			} catch (Exception ex) {
				// Any failure in the loop ends up here, not only compression errors, and the
				// pictures already inserted stay in the document.
				MessageBox.Show("Не удалось сжать часть изображений" + ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			} finally {
				pb.Finish();
			}
		}

        /// <summary>
        /// Получает список изображений, которые необходимо загрузить в документ 
        /// </summary>
        /// <returns></returns>
        List<string> GetImages()
		{

			var result = new List<string>();
			// Включание подпапок
			var so = ImportType == ImportTypes.IncludeSubFolder ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;


			foreach (var item in imgExtentions)
			{
				// With an empty or missing Folder, Directory.GetFiles throws, and InsertToWord
				// does not catch that call.
				result.AddRange(Directory.GetFiles(Folder, $"*.{item}", so));
			}

			// Сортировка по естественному порядку
			var filesComparer = new NumericComparer();
			var resultArray = result.ToArray();
			// NumericComparer gives the order of the table cells and the "Order" numbering.
			Array.Sort(resultArray, filesComparer);
			return resultArray.ToList();
		}
	}
}
