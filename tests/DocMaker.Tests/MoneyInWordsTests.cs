/*
 * Checks the conversion of amounts to Russian words in two ways: through the ribbon button, which
 * rewrites the selected text, and by calling the function directly with different currencies,
 * cases and display options. Expected strings are built with the same culture the code under test
 * formats with, so the digits match on any machine.
 */
using System.Globalization;
using DocMaker.Modules;
using Xunit;

namespace DocMaker.Tests
{
    public class MoneyInWordsTests
    {
        /// <summary>
        /// The function takes the amount as text, so the number is written in the current culture
        /// (1234.56 becomes "1234,56" under a Russian culture) for it to parse back.
        /// </summary>
        static string Amount(double value) => value.ToString(CultureInfo.CurrentCulture);

        /// <summary>
        /// "##,##0" groups thousands with the current culture's separator (1234 gives "1,234" under
        /// the invariant culture). A no-break space follows, as the expected output puts one
        /// between the digits and the bracketed words.
        /// </summary>
        static string Digits(double value) => string.Format("{0:##,##0}", value) + "\u00A0";

        [Fact]
        public void RibbonReplacesTheSelectedAmountWithItsWords()
        {
            // The sel tags mark the text that is selected when the document opens, and that text
            // is what the command replaces.
            using (var addIn = new AddIn("<p>Сумма: <sel>" + Amount(1234.56) + "</sel></p>"))
            {
                addIn.Click("btnMoneyInWords");
                // Only the whole part goes into words; kopecks stay as the digits "56". The
                // trailing "\r" is the paragraph mark.
                Assert.Equal("Сумма: " + Digits(1234) + "(Одна тысяча двести тридцать четыре) рубля 56 копеек\r", addIn.Text);
            }
        }

        [Fact]
        public void RibbonPutsTheFunctionsAnswerInPlaceOfText()
        {
            using (var addIn = new AddIn("<p><sel>много</sel></p>"))
            {
                addIn.Click("btnMoneyInWords");
                // A selection that is not a number is still replaced, here by the function's
                // prompt text.
                Assert.Equal("Введите число\r", addIn.Text);
            }
        }

        [Fact]
        public void CurrenciesCasesAndFractions()
        {
            // Each assertion calls the function directly, so no document or selection is involved.
            var udf = new UDF();
            Assert.Equal(Digits(21) + "(Двадцать один) доллар 05 центов", udf.MoneyInWords(Amount(21.05), "USD"));
            Assert.Equal(Digits(2) + "(Два) евро 01 цент", udf.MoneyInWords(Amount(2.01), "EUR"));
            // Genitive: "двух рублей", kopecks in words with their own gender.
            Assert.Equal(Digits(2) + "(Двух) рублей двух копеек", udf.MoneyInWords(Amount(2.02), "RUR", 2, fractionInWords: true));
            // With showEmptyFraction a whole amount still gets "00 копеек". Without it (as in the
            // 1001 case) the fraction part is left out.
            Assert.Equal(Digits(5) + "(Пять) рублей 00 копеек", udf.MoneyInWords(Amount(5), showEmptyFraction: true));
            // amountShow and braceShow turned off drop the digits and the brackets, and uppercase
            // turned off leaves the first word in lower case.
            Assert.Equal("одна тысяча рублей", udf.MoneyInWords(Amount(1000), amountShow: false, braceShow: false, uppercase: false));
            // A group with no hundreds adds no word for them.
            Assert.Equal(Digits(1001) + "(Одна тысяча один) рубль", udf.MoneyInWords(Amount(1001)));
            Assert.Equal("один миллион одна тысяча рублей", udf.MoneyInWords(Amount(1001000), amountShow: false, braceShow: false, uppercase: false));
            // Rounding keeps kopecks below 100.
            Assert.Equal(Digits(2) + "(Два) рубля", udf.MoneyInWords(Amount(1.999)));
            // A case out of range falls back to the first.
            Assert.Equal(udf.MoneyInWords(Amount(3)), udf.MoneyInWords(Amount(3), "RUR", 9));
            // Text with letters in it is not read as a number, so the prompt comes back instead.
            Assert.Equal("Введите число", udf.MoneyInWords("12 рублей"));
        }
    }
}
