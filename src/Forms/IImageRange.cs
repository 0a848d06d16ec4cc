using MICROSOFT_WORD = Microsoft.Office.Interop.Word;

namespace DocMaker.Forms
{
    /// <summary>
    /// Изображение или диаграмма в выделении Word
    /// </summary>
    public interface IImageRange
    {
        MICROSOFT_WORD.Range Range { get; }
        bool IsChart { get; set; }
        void CopyPicture();
        void AutoWidth();
        void SetWidth(string txtWidth);
    }
}
