using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace DocMaker.Utilites
{
    /// <summary>
    /// Работа с приложением Excel
    /// </summary>
    public class ExcelApp : IDisposable
    {
        private Excel.Application _app;

        /// <summary>
        /// Открытая книга Excel
        /// </summary>
        public Excel.Workbook Workbook { get; private set; }

        /// <summary>
        /// Запуск приложения Excel
        /// </summary>
        public void Run()
        {
            _app = new Excel.Application();
        }

        /// <summary>
        /// Открытие книги
        /// </summary>
        /// <param name="path">Путь к файлу Excel</param>
        public void Open(string path)
        {
            Workbook = _app.Workbooks.Open(path);
        }

        /// <summary>
        /// Закрытие открытой книги
        /// </summary>
        /// <param name="save">Сохранять ли изменения</param>
        public void Close(bool save)
        {
            // Close can be called before Open (cancel in Source.Update), then there is nothing to close.
            if (Workbook == null) { return; }
            Workbook.Close(save);
            Workbook = null;
        }

        /// <summary>
        /// Закрытие приложения Excel
        /// </summary>
        public void Quit()
        {
            if (_app == null) { return; }
            _app.Quit();
            _app = null;
        }

        /// <summary>
        /// Поиск диапазона по имени: сначала среди имен книги, затем среди умных таблиц на всех листах
        /// </summary>
        /// <param name="name">Имя диапазона или таблицы</param>
        /// <returns>Диапазон или null, если имя не найдено</returns>
        public Excel.Range GetRange(string name)
        {
            foreach (Excel.Name item in Workbook.Names)
            {
                if (string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return item.RefersToRange;
                }
            }
            foreach (Excel.Worksheet sheet in Workbook.Worksheets)
            {
                foreach (Excel.ListObject table in sheet.ListObjects)
                {
                    if (string.Equals(table.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return table.Range;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Загрузка таблицы по имени диапазона или умной таблицы
        /// </summary>
        public string[,] GetTableData(string name)
        {
            return GetTableData(GetRange(name));
        }

        /// <summary>
        /// Загрузка таблицы из диапазона: текст ячеек так, как он отображается в Excel
        /// </summary>
        public string[,] GetTableData(Excel.Range range)
        {
            int rows = range.Rows.Count;
            int cols = range.Columns.Count;
            string[,] data = new string[rows, cols];
            for (int i = 1; i <= rows; i++)
            {
                for (int j = 1; j <= cols; j++)
                {
                    data[i - 1, j - 1] = ((Excel.Range)range.Cells[i, j]).Text;
                }
            }
            return data;
        }

        /// <summary>
        /// Значение именованной ячейки так, как оно отображается в Excel
        /// </summary>
        public string GetNameValue(string name)
        {
            return GetRange(name).Text;
        }

        /// <summary>
        /// Копирование диапазона или умной таблицы в буфер обмена
        /// </summary>
        public void CopyTable(string name)
        {
            GetRange(name).Copy();
        }

        /// <summary>
        /// Проверка, что имя ссылается на диапазон ячеек (а не на константу, формулу или #ССЫЛКА!)
        /// </summary>
        public bool CheckFieldNamedRange(Excel.Name name)
        {
            try
            {
                return name.RefersToRange != null;
            }
            catch
            {
                return false;
            }
        }

        public void Dispose()
        {
            Quit();
        }
    }
}
