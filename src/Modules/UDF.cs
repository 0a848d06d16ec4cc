/*
 * Spells a money amount in Russian words, for use from fields in Word. MoneyInWords parses and
 * rounds the amount and splits it into a whole part and kopecks or cents. It picks the currency's
 * noun forms for the chosen case and calls GetLetters once for each part. GetLetters cuts a number
 * into groups of three digits and builds the words group by group from its digit tables. It
 * returns the number words and the unit noun whose form agrees with the last digits. MoneyInWords
 * then joins the digits, the words in brackets, the unit and the fraction.
 */
using System;

namespace DocMaker.Modules
{
    class UDF
    {
        #region Функции для вызова из полей внутри Word
        /// <summary>
        /// Only RUR, USD and EUR have noun tables; any other code leaves both tables null, so no
        /// unit noun is printed and the number words keep the neuter gender left at 0. Example with
        /// the defaults and RUR: an amount of 1234.50 gives the digits 1234 grouped by culture, a
        /// no-break space, then "(Одна тысяча двести тридцать четыре) рубля 50 копеек".
        /// </summary>
        public string MoneyInWords(string amount, string currency = "RUR", int caseNumber = 1, bool amountShow = true, bool fractionInWords = false, bool showEmptyFraction = false, bool braceShow = true, bool uppercase = true)
        {
            //--- Функция преобразует денежную сумму- параметр "amount"- в строку прописью. Например, 100 это "сто рублей 00 копеек".
            //--- Можно указать валюту доллары(USD), евро(EUR).
            //--- С помощью параметра "caseNumber" можно выбрать падеж от 1 до 6. Если падеж указан неверно - берется первый.
            if (caseNumber < 1 || caseNumber > 6) { caseNumber = 1; }

            double val;
            // TryParse uses the current culture, so the decimal separator must match it; text that
            // does not parse returns a prompt string instead of words.
            bool success = double.TryParse(amount, out val);
            if (!success) { return "Введите число"; }
            // Rounding to two places first keeps the fraction within 0..99: 2.999 becomes 3.00, so
            // the fraction is 0 and not 100.
            val = Math.Round(val, 2);
            double num = Math.Truncate(val);
            // Example: 12.35 gives num 12 and fraction 35; -12.35 gives fraction 35 as well.
            double fraction = Math.Abs(Math.Round((val - num) * 100, 0));

            var retFull = string.Empty;

            string[] text;
            string[] fracText;

            string[,] numCases = null;
            string[,] fracCases = null;
            string[] oneCases = null;

            // Gender goes to GetLetters for the last group only: 0 neuter, 1 masculine, 2
            // feminine. The kopeck uses 2, so that 1 and 2 read "одна" and "две".
            int numGender = 0, fracGender = 0;

            // Each noun table has three rows and six columns. The rows are the forms after one,
            // after two to four and after many, matching the numCase that GetLetters picks. The
            // columns are the six cases in the order of caseNumber.
            if (currency == "RUR")	//RUR по умолчанию
            {
                numGender = 1;
                fracGender = 2;
                numCases = new string[3, 6] {
                    { "рубль", "рубля", "рублю", "рубль", "рублем", "рубле" }, 
                    { "рубля", "рублей", "рублям", "рубля", "рублями", "рублях" },
                    { "рублей", "рублей", "рублям", "рублей", "рублями", "рублях" }
                };
                fracCases = new string[3, 6] {
                    { "копейка", "копейки", "копейке", "копейку", "копейкой", "копейке" }, 
                    {"копейки", "копеек", "копейкам", "копейки", "копейками", "копейках"},
                    {"копеек", "копеек", "копейкам", "копеек", "копейками", "копейках"}
                };
            }
            else if (currency == "USD")	//USD $
            {
                numGender = 1;
                fracGender = 1;
                numCases = new string[3, 6] {
                    {"доллар", "доллара", "доллару", "доллар", "долларом", "долларе"}, 
                    {"доллара", "долларов", "долларам", "доллара", "долларами", "долларах" },
                    { "долларов", "долларов", "долларам", "долларов", "долларами", "долларах" }
                };
                fracCases = new string[3, 6] {
                    {"цент", "цента", "центу", "цент", "центом", "центе"}, 
                    {"цента", "центов", "центам", "цента", "центами", "центах"},
                    {"центов", "центов", "центам", "центов", "центами", "центах" }
                };
            }
            else if (currency == "EUR")	//Euro
            {
                numGender = 1;
                fracGender = 1;
                numCases = new string[3, 6] { 
                    { "евро", "евро", "евро", "евро", "евро", "евро" }, 
                    { "евро", "евро", "евро", "евро", "евро", "евро" }, 
                    { "евро", "евро", "евро", "евро", "евро", "евро"}};
                fracCases = new string[3, 6] {
                    {"цент", "цента", "центу", "цент", "центом", "центе"}, 
                    {"цента", "центов", "центам", "цента", "центами", "центах"},
                    { "центов", "центов", "центам", "центов", "центами", "центах" }
                };
            }

            // Only the column of the chosen case is kept. GetLetters writes these three forms into
            // the units row of its group-word tables, so the unit noun agrees with the last digits
            // the way тысяча agrees with the thousands.
            if (numCases != null)
            { oneCases = new string[] { numCases[0, caseNumber - 1], numCases[1, caseNumber - 1], numCases[2, caseNumber - 1] }; }
            // The words are those of the absolute value, up to the billions of the tables; a
            // negative amount is read with "минус".
            text = GetLetters((long)Math.Abs(num), numGender, caseNumber, oneCases);
            if (num < 0) { text[0] = "минус " + text[0]; }

            if (fracCases != null)
            { oneCases = new string[] { fracCases[0, caseNumber - 1], fracCases[1, caseNumber - 1], fracCases[2, caseNumber - 1] }; }
            // The fraction is spelled through the same path as a number from 0 to 99. When the
            // fraction is shown as digits, only fracText[1], the unit noun, is used.
            fracText = GetLetters((int)fraction, fracGender, caseNumber, oneCases);

            if (amountShow)
            {
                // The whole part appears as digits grouped by the current culture, with its minus
                // sign if any, followed by a no-break space so the digits stay on the line of the
                // words.
                retFull = $"{num:##,##0}" + "\u00A0";
            }
            if (braceShow)
            {
                retFull += "(";
            }

            if (uppercase)
            {
                // text[0] always has at least one letter, since GetLetters falls back to "ноль",
                // so Substring(0, 1) has a character to take.
                retFull += text[0].Substring(0, 1).ToUpper() + text[0].Substring(1);
            }
            else
            {
                retFull += text[0];
            }

            if (braceShow)
            {
                retFull += ")";
            }

            // The unit noun is appended after the closing bracket, so with braceShow it stands
            // outside the brackets.
            retFull = retFull + " " + text[1];

            // The fraction is added when it is non-zero, or when showEmptyFraction asks for "00
            // копеек" on a whole amount. As digits it is always padded to two, so 5 gives "05".
            if (fraction != 0 | showEmptyFraction)
            {
                if (fractionInWords)
                { retFull = retFull + " " + fracText[0] + " " + fracText[1]; }
                else
                { retFull = retFull + " " + fraction.ToString("00") + " " + fracText[1]; }
            }

            return retFull;
        }

        //Основная функция
        private string[] GetLetters(long val, int gender = 1, int caseNumber = 1, string[] thing = null)
        {
            //--- По числу val получает строку с описанием числа на русском языке (например: 15648 - "пятнадцать тысяч шестьсот сорок восемь")
            //--- Третий параметр опеределеяет падеж окончаний. По умолчанию - падеж числительного
            //--- Второй параметр определяет род: 0 - средний, 1 - мужской (по умолчанию), 2 - женский
            //--- Четвертый параметр предназначен для задания своих окончаний тысяч, миллионов и т.д.

            int digitCount = 4;

            // PartValue cuts val into groups of three digits from the lowest up, using decimal so
            // each division by 1000 is exact. Example 1234: the first pass gives 1.234 and group
            // 234, the second 0.001 and group 1, the rest 0. Only four groups are read, so values
            // up to 999 999 999 999 are spelled.
            int[] PartValue()    //Функция определяет делимые части числа (функция внутри функции)
            {
                int[] parts = new int[digitCount];
                decimal v = val;
                for (int i = 0; i < digitCount; i++)
                {
                    v = Math.Truncate(v) / 1000;
                    parts[i] = (int)((v - Math.Truncate(v)) * 1000);
                }
                return parts;
            }

            // From here on caseNumber is a zero-based column index into every table.
            caseNumber -= 1;
            int[] ValParts = PartValue(); //В результате ValParts[0] содержит единицы, [1] - тысячи, [2] - миллионы, [3] - млиарды

            string retString = string.Empty;
            string retOst = string.Empty;

            string[,] digits1 = new string[,] {
                {"", "", "", "", "", ""},
				{"один", "одного", "одному", "один", "одним", "одном"},
				{"два", "двух", "двум", "два", "двумя", "двух"},
				{"три", "трех", "трем", "три", "тремя", "трех"},
				{"четыре", "четырех", "четырем", "четыре", "четырьмя", "четырех"},
				{"пять", "пяти", "пяти", "пять", "пятью", "пяти"},
				{"шесть", "шести", "шести", "шесть", "шестью", "шести"},
				{"семь", "семи", "семи", "семь", "семью", "семи"},
				{"восемь", "восьми", "восьми", "восемь", "восемью", "восьми"},
                {"девять", "девяти", "девяти", "девять", "девятью", "девяти"},
				{"десять", "десяти", "десяти", "десять", "десятью", "десяти"},
				{"одиннадцать", "одиннадцати", "одиннадцати", "одиннадцать", "одиннадцатью", "одиннадцати"},
				{"двенадцать", "двенадцати", "двенадцати", "двенадцать", "двенадцатью", "двенадцати"},
				{"тринадцать", "тринадцати", "тринадцати", "тринадцать", "тринадцатью", "тринадцати"},
				{"четырнадцать", "четырнадцати", "четырнадцати", "четырнадцать", "четырнадцатью", "четырнадцати"},
                {"пятнадцать", "пятнадцати", "пятнадцати", "пятнадцать", "пятнадцатью", "пятнадцати"},
				{"шестнадцать", "шестнадцати", "шестнадцати", "шестнадцать", "шестнадцатью", "шестнадцати"},
				{"семнадцать", "семнадцати", "семнадцати", "семнадцать", "семнадцатью", "семнадцати"},
				{"восемнадцать", "восемнадцати", "восемнадцати", "восемнадцать", "восемнадцатью", "восемнадцати"},
				{"девятнадцать", "девятнадцати", "девятнадцати", "девятнадцать", "девятнадцатью", "девятнадцати"},
				{"двадцать", "двадцати", "двадцати", "двадцать", "двадцатью", "двадцати"}
			};
            // Thousands are always feminine, and units are feminine when gender is 2 or neuter
            // when it is 0. Only one and two change form, so these tables stop at row 2.
            string[,] digits1F = new string[,] {     //Особенности женского рода, первые две цифры
				{"", "", "", "", "", ""},
				{"одна","одной","одной","одну","одной","одной" },
				{"две","двух","двум","две","двумя","двух" }
			};
            string[,] digits1N = new string[,] {     //Особенности среднего рода, первые две цифры
				{"", "", "", "", "", ""},
				{"одно","одного","одним","одно","одним","одном" },
				{"два","двух","двумя","два","двумя","двух" }
			};
            string[,] digits10 = new string[,] {
                {"", "", "", "", "", ""},
                {"десять", "десяти", "десяти", "десять", "десятью", "десяти"},
				{"двадцать", "двадцати", "двадцати", "двадцать", "двадцатью", "двадцати"},
				{"тридцать", "тридцати", "тридцати", "тридцать", "тридцатью", "тридцати"},
				{"сорок", "сорока", "сорока", "сорок", "сорока", "сорока"},
                {"пятьдесят", "пятидесяти", "пятидесяти", "пятьдесят", "пятьюдесятью", "пятидесяти"},
				{"шестьдесят", "шестидесяти", "шестидесяти", "шестьдесят", "шестьюдесятью", "шестидесяти"},
                {"семьдесят", "семидесяти", "семидесяти", "семьдесят", "семьюдесятью", "семидесяти"},
				{"восемьдесят", "восьмидесяти", "восьмидесяти", "восемьдесят", "восемьюдесятью", "восьмидесяти"},
				{"девяносто", "девяноста", "девяноста", "девяносто", "девяноста", "девяноста"}
			};
            string[,] digits100 = new string[,] {    //Сотни
				{"", "", "", "", "", ""},
				{"сто", "ста", "ста", "сто", "ста", "ста"},
				{"двести", "двухсот", "двухстам", "двести", "двумястами", "двухстах" },
				{"триста", "трехсот", "тремстам", "триста", "тремястами", "трехстах" },
				{"четыреста", "четырехсот", "четыремстам", "четыреста", "четырьмястами", "четырехстах" },
				{"пятьсот", "пятисот", "пятистам", "пятьсот", "пятьюстами", "пятистах" },
				{"шестьсот", "шестисот", "шестистам", "шестьсот", "шестьюстами", "шестистах" },
				{"семьсот", "семисот", "семистам", "семьсот", "семьюстами", "семистах" },
				{"восемьсот", "восьмисот", "восьмистам", "восемьсот", "восьмьюстами", "восьмистах" },
				{"девятьсот", "девятисот", "девятистам", "девятьсот", "девятьюстами", "девятистах" }
			};
            // Group words by row: 0 units, 1 thousands, 2 millions, 3 billions. cells1 holds the
            // form after one, cells2 the form after two to four, cells3 the form after five and
            // more. The units row stays blank unless thing fills it.
            string[,] cells1 = new string[,] {       //Первый разряд
				{"", "", "", "", "", ""},
				{"тысяча", "тысячи", "тысяче", "тысячу", "тысячей", "тысяче"},
				{"миллион", "миллиона", "миллиону", "миллион", "миллионом", "миллионе"},
				{"миллиард", "миллиарда", "миллиарду", "миллиард", "миллиардом", "миллиарде"}
			};
            string[,] cells2 = new string[,] {       //Второй разряд
				{"", "", "", "", "", ""},
				{"тысячи", "тысяч", "тысячам", "тысячи", "тысячами", "тысячах" },
				{"миллиона", "миллионов", "миллионам", "миллиона", "миллионами", "миллионах" },
				{"миллиарда", "миллиардов", "миллиардам", "миллиарда", "миллиардами", "миллиардах" }
			};
            string[,] cells3 = new string[,] {       //Третий разряд
				{"", "", "", "", "", ""},
				{"тысяч", "тысяч", "тысячам", "тысяч", "тысячами", "тысячах" },
				{"миллионов", "миллионов", "миллионам", "миллионов", "миллионами", "миллионах" },
				{"миллиардов", "миллиардов", "миллиардам", "миллиардов", "миллиардами", "миллиардах" }
			};

            string[][,] cells = new string[][,] { cells1, cells2, cells3 };

            //Проверка наличия своих окончаний тысяч и тд.
            if (thing != null)
            {
                // The caller's unit forms go only into the units row and only at the chosen case.
                // The tables are built anew on each call, so nothing carries over to the next
                // call.
                for (int i = 0; i < 3; i++)
                {
                    cells[i][0, caseNumber] = thing[i];
                }
            }

            // Groups are spelled from billions down to units, and empty groups are skipped. The
            // units group is always visited, so the unit noun is set even for 1000, giving "одна
            // тысяча" followed by "рублей".
            for (int i3 = digitCount - 1; i3 >= 0; i3--)
            {
                if (ValParts[i3] != 0 || i3 == 0)
                {
                    // Example 234: hundreds 2, last two digits 34, tens 3, ones 4.
                    int s100 = (int)Math.Truncate(ValParts[i3] / 100m);
                    int s99 = ValParts[i3] - s100 * 100;
                    int s10 = (int)Math.Truncate(s99 / 10m);
                    int s = s99 - (int)Math.Truncate(s99 / 10m) * 10;

                    if (s100 != 0) { retString = retString + digits100[s100, caseNumber] + " "; }      //Сотни
                    // Up to twenty, the last two digits have a word of their own, taken from
                    // digits1 by s99. Above twenty, a tens word and a ones word are joined.
                    if (s99 <= 20)
                    {      //Десятки
                        if (i3 == 1)
                        {
                            if (s99 == 1 || s99 == 2)
                            { retString = retString + digits1F[s99, caseNumber] + " "; }
                            else { retString = retString + digits1[s99, caseNumber] + " "; }
                        }
                        else if (i3 == 0 && gender == 2)
                        {
                            // Here s99 is 1 or 2, so s equals s99 and indexes the same row.
                            if (s99 == 1 || s99 == 2)
                            { retString = retString + digits1F[s, caseNumber] + " "; }
                            else { retString = retString + digits1[s99, caseNumber] + " "; }
                        }
                        else if (i3 == 0 && gender == 0)
                        {
                            if (s99 == 1 || s99 == 2)
                            { retString = retString + digits1N[s, caseNumber] + " "; }
                            else { retString = retString + digits1[s99, caseNumber] + " "; }
                        }
                        else { retString = retString + digits1[s99, caseNumber] + " "; }
                    }
                    else
                    {
                        retString = retString + digits10[s10, caseNumber] + " ";
                        if (i3 == 1)
                        {
                            if (s == 1 || s == 2)
                            { retString = retString + digits1F[s, caseNumber] + " "; }
                            else { retString = retString + digits1[s, caseNumber] + " "; }
                        }
                        else if (i3 == 0 && gender == 2)
                        {
                            if (s == 1 || s == 2)
                            { retString = retString + digits1F[s, caseNumber] + " "; }
                            else { retString = retString + digits1[s, caseNumber] + " "; }
                        }
                        else if (i3 == 0 && gender == 0)
                        {
                            if (s == 1 || s == 2)
                            { retString = retString + digits1N[s, caseNumber] + " "; }
                            else { retString = retString + digits1[s, caseNumber] + " "; }
                        }
                        else { retString = retString + digits1[s, caseNumber] + " "; }
                    }

                    // numCase picks the noun form from the last digit: 1 gives the row for one, 2
                    // to 4 the row for few, and 0 or 5 to 9 the row for many. Numbers ending in 11
                    // to 19 are forced to many, so 21 рубль, 22 рубля, 12 рублей.
                    int numCase;
                    if (s == 1) { numCase = 0; }
                    else if (s != 0 && s < 5) { numCase = 1; }
                    else { numCase = 2; }
                    if (s10 == 1) { numCase = 2; }

                    //Добавляем разряд(все, кроме единиц)
                    if (i3 != 0)
                    {
                        // The trailing space is trimmed first, so exactly one space separates the
                        // number from the group word.
                        retString = retString.TrimEnd();
                        retString = retString + " " + cells[numCase][i3, caseNumber] + " ";
                    }
                    else
                    {
                        // For the units group the noun is returned separately instead of being
                        // appended.
                        retOst = cells[numCase][i3, caseNumber];
                    }
                }
            }
            retString = retString.Trim();
            // Only zero leaves no words; it becomes "ноль" with the many-form, as in "ноль
            // рублей".
            if (retString.Length == 0)
            {
                retString = "ноль";
                retOst = cells[2][0, caseNumber];
            }

            // Element 0 holds the number words, element 1 the unit noun.
            return new string[] { retString, retOst };
        }
        #endregion   //Функции для вызова из полей внутри Word
    }
}
