// Stand-in for the Word enumerations (Microsoft.Office.Interop.Word) that the add-in uses, with Word's values.
namespace Microsoft.Office.Interop.Word
{
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0, wdAlignParagraphCenter = 1, wdAlignParagraphRight = 2, wdAlignParagraphJustify = 3 }

    public enum WdCellVerticalAlignment { wdCellAlignVerticalTop = 0, wdCellAlignVerticalCenter = 1, wdCellAlignVerticalBottom = 3 }

    public enum WdTextOrientation { wdTextOrientationHorizontal = 0, wdTextOrientationUpward = 2, wdTextOrientationDownward = 3 }

    public enum WdInlineShapeType { wdInlineShapePicture = 3, wdInlineShapeChart = 12 }

    public enum WdFieldType { wdFieldEmpty = -1, wdFieldHyperlink = 88, wdFieldDocVariable = 64 }

    public enum WdRecoveryType { wdPasteDefault = 0, wdFormatPlainText = 22, wdChartPicture = 13 }

    public enum WdUnits { wdCharacter = 1, wdLine = 5, wdStory = 6 }

    public enum WdColorIndex { wdAuto = 0, wdNoHighlight = 0, wdBlue = 2, wdTurquoise = 3, wdBrightGreen = 4, wdPink = 5, wdRed = 6, wdYellow = 7 }

    public enum WdColor { wdColorAutomatic = -16777216, wdColorBlack = 0 }

    public enum WdUnderline { wdUnderlineNone = 0, wdUnderlineSingle = 1 }

    public enum WdAutoFitBehavior { wdAutoFitContent = 1, wdAutoFitWindow = 2, wdAutoFitFixed = 0 }

    public enum WdStyleType { wdStyleTypeParagraph = 1, wdStyleTypeCharacter = 2, wdStyleTypeTable = 3, wdStyleTypeList = 4 }

    public enum WdSelectionType { wdNoSelection = 0, wdSelectionIP = 1, wdSelectionNormal = 2, wdSelectionShape = 8, wdSelectionInlineShape = 7 }

    public enum WdRulerStyle { wdAdjustNone = 0, wdAdjustProportional = 1, wdAdjustFirstColumn = 2, wdAdjustSameWidth = 3 }

    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }

    public enum WdFindWrap { wdFindStop = 0, wdFindContinue = 1, wdFindAsk = 2 }

    public enum WdContentControlType { wdContentControlRichText = 0, wdContentControlText = 1, wdContentControlGroup = 7 }

    public enum WdBreakType { wdSectionBreakNextPage = 2, wdSectionBreakContinuous = 3, wdSectionBreakEvenPage = 4, wdSectionBreakOddPage = 5, wdPageBreak = 7 }

    public enum WdCaptionPosition { wdCaptionPositionAbove = 0, wdCaptionPositionBelow = 1 }

    public enum XlPictureAppearance { xlScreen = 1, xlPrinter = 2 }

    public enum XlCopyPictureFormat { xlPicture = -4147, xlBitmap = 2 }
}
