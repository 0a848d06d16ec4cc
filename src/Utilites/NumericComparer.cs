using System.Collections;

namespace DocMaker.Utilites
{
    /// <summary>
    /// Естественный порядок строк: числа внутри строк сравниваются по значению,
    /// поэтому "2.png" идет раньше "10.png"
    /// </summary>
    public class NumericComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            string a = x as string ?? "";
            string b = y as string ?? "";
            int i = 0, j = 0;

            while (i < a.Length && j < b.Length)
            {
                if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
                {
                    // Сравниваем числа целиком: без ведущих нулей, сначала по длине, затем по цифрам
                    int startA = i, startB = j;
                    while (i < a.Length && char.IsDigit(a[i])) i++;
                    while (j < b.Length && char.IsDigit(b[j])) j++;
                    string numA = a.Substring(startA, i - startA).TrimStart('0');
                    string numB = b.Substring(startB, j - startB).TrimStart('0');

                    if (numA.Length != numB.Length)
                        return numA.Length.CompareTo(numB.Length);

                    int result = string.CompareOrdinal(numA, numB);
                    if (result != 0)
                        return result;
                }
                else
                {
                    int result = char.ToUpperInvariant(a[i]).CompareTo(char.ToUpperInvariant(b[j]));
                    if (result != 0)
                        return result;
                    i++;
                    j++;
                }
            }

            // Одна строка - начало другой: короткая идет первой
            int rest = (a.Length - i).CompareTo(b.Length - j);
            return rest != 0 ? rest : string.CompareOrdinal(a, b);
        }
    }
}
