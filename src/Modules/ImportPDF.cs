using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using PdfiumViewer;
using Word = Microsoft.Office.Interop.Word;
using MS.ProgressBar;
using DocMaker.Utilites;

namespace DocMaker.Modules
{
	public class ImportPDF
	{
		#region Свойства
		FileInfo pdfFile;

		/// <summary>
		/// On first read, with no file set, the getter opens a file dialog; if it is cancelled, the
		/// getter returns null and asks again on the next read.
		/// </summary>
		FileInfo PdfFile
		{
			get
			{
				if (pdfFile == null) {
					OpenFileDialog ofd = new OpenFileDialog()
					{
						Title = "Выберите PDF документ",
						Multiselect = false,
						Filter = "PDF Document *.pdf|*.pdf| All Files *.*|*.*"
					};
					if(ofd.ShowDialog() == DialogResult.OK) {
						pdfFile = new FileInfo(ofd.FileName);
					}
				}	
				return pdfFile;
			}
			set => pdfFile = value;
		}

		/// <summary>
		/// Папка во временной папке пользователя
		/// </summary>
		string folder;
		List<string> Images { get; set; }
		Progress progress;
		#endregion //Свойства
		/// <summary>
		/// Вставляет страницы выбранного pdf документа 
		/// в текущий главный документ
		/// </summary>
		public void ImportPagesFromPdf()
		{
			// Если файл не задан, то пробуем его искать
			if (PdfFile == null) {
				return;
			}
			try {
				// Создадим прогресс бар на 3 пункта
				progress = new Progress("Вставка страниц файла PDF в текущий документ",30, new WinHwnd(), 0, 1);

				// пункт 1: Преоьразование страниц в изображения
				if (!progress.TaskStart("Извлекаем страницы из файла PDF", 14)) { return; }
				// CreateImages handles IO and argument errors itself and reports them; the import
				// then stops, and the pages saved before the failure are deleted below.
				if (!CreateImages()) { return; }

				// пункт 2: Вставка страниц в Word
				if (!progress.TaskStart("Вставляем страницы", 14)) { return; }
				PasteImages();

				// пункт 3: удаление временных файлов с картинками
				if (!progress.TaskStart("Удаляем временные файлы", 2)) { return; }
				DeleteImages();

				return;
			} catch (DllNotFoundException) {
				MessageBox.Show("Отсутствует библиотека pdfium.dll\nПереустановите программу Doc.maker", "Ошибка вставки pdf", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			} catch (BadImageFormatException) {
				MessageBox.Show("Разрядность библиотеки pdfium, которую использует Doc.maker не совпадает с разрядностью программы Word.\nПереустановите программу Doc.maker", "Ошибка вставки pdf", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			} catch (ApplicationException e) {
				MessageBox.Show("Возможно, не указан документ PDF\n" + e.Message, "Не удалось импортировать PDF", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			} finally {
				// progress is assigned inside the try, so the earlier return never reaches this
				// finally.
				progress.Finish();
				// Pages left by a cancel or an error are deleted as well.
				Images?.ForEach(File.Delete);
			}
		}

		/// <summary>
		/// Создает страницы в виде изображения 
		/// и записывает пути к ним в список Images
		/// </summary>
		bool CreateImages()
		{
			// Временная папка пользователя
			folder = Path.GetTempPath();
			Images = new List<string>();
			try {
				// A missing pdfium.dll or one of the wrong bitness surfaces from this call and is
				// handled in ImportPagesFromPdf.
				using (var document = PdfDocument.Load(PdfFile.FullName)) {
					// Вносим в прогрессбар данные для расчета срока выполнения операции
					if (!progress.AddNewLevel("Сохранение страниц pdf в отдельные изображения", document.PageCount, 0, 1)) { return false; }

					for (int i = 0; i < document.PageCount; i++) {
						if (!progress.SubBar.TaskStart($"Обработка страницы {i + 1}", 1)) { break; }
						// Сохраняем выбранные страницы файла
						using (var image = document.Render(i, 300, 300, PdfRenderFlags.CorrectFromDpi)) {
							// The name is built from the PDF name plus a page index, so a second
							// import of the same file writes over the files of the first.
							var imgPath = Path.Combine(folder, PdfFile.Name) + $"-page{i}.jpeg";
							// The path is recorded before saving, so a failed save still leaves an
							// entry for a file that may not exist.
							Images.Add(imgPath);
							image.Save(imgPath, ImageFormat.Jpeg);
						}
					}
				}
				// Forces a collection once all pages are rendered.
				GC.Collect();
				return true;
			} catch (IOException e) {
				// Обработка ошибки, когда возникает ошибка "Файл уже существует и его трудно обработать"
				MessageBox.Show(e.Message+"\nНапишите нам на почту support@vendor.example если этой ошибки не должно было возникнуть\nЗаранее благодарим за помощь!", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			} catch (ArgumentException) {
				MessageBox.Show("Не удалось преобразовать страницы документа PDF в изображения\nПришлите пожалуйста (если возможно) данный файл на почту support@vendor.example мы постараемся исправить эту ошибку\nЗаранее благодарим за помощь!", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		/// <summary>
		/// Вставляет страницы в виде изображений
		/// в текущий документ
		/// </summary>
		void PasteImages()
		{

			var application = Globals.ThisAddIn.Application;
			var range = application.Selection.Range;
			var activeDoc = application.ActiveDocument;

			// Если в документе нет выделенного текста, то вставляем
			// в конец документа
			if (range == null) {
				// The empty range at the end of the content is used only when Selection.Range is
				// null.
				range = activeDoc.Range(activeDoc.Content.End, activeDoc.Content.End);
			}

			// Настроим progress на операцию вставки изображений
			if (!progress.AddNewLevel("Вставка страниц в Word", Images.Count, 0, 1)) { return; }

			var i = 0;

			// Вставляем страницы последовательно
			foreach (var image in Images) {
				i++;
				if (!progress.SubBar.TaskStart($"Вставка страницы {i}", 1)) { return; }
				range.InlineShapes.AddPicture(image, false);
				// Moves the insertion point just past the picture, so the pages keep their order.
				range = activeDoc.Range(range.End + 1, range.End + 1);
			}
		}

		/// <summary>
		/// Удаление всех файлов, которые использовались 
		/// для создания изображений
		/// </summary>
		void DeleteImages()
		{
			if (!progress.AddNewLevel("Удаление временных файлов", Images.Count, 0, 1)) { return; }

			var i = 0;
			foreach (var image in Images) {
				i++;
				if (!progress.SubBar.TaskStart($"Удаление файла {i}", 1)) { return; }
				// Files left here by a cancel are deleted when the import ends.
				File.Delete(image);
			}
		}
	}
}
