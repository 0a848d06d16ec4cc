using Word = Microsoft.Office.Interop.Word;

namespace DocMaker.Modules.Variables
{
    public partial class Variable
    {
        /// <summary>
        /// Сохранение значения в переменную документа Word и обновление её полей
        /// </summary>
        private void WordVariableSave()
        {
            WordVariable = FindWordVariable();
            if (WordVariable == null)
                WordVariable = ActiveDocument.Variables.Add(Name, Value);
            else
                WordVariable.Value = Value;

            WordVariableUpdate();
        }

        /// <summary>
        /// Удаление переменной документа Word и обновление её полей
        /// </summary>
        private void WordVariableDelete()
        {
            Word.Variable variable = FindWordVariable();
            if (variable != null)
                variable.Delete();
            WordVariable = null;

            WordVariableUpdate();
        }

        /// <summary>
        /// Переменная документа Word с именем этой переменной или null
        /// </summary>
        private Word.Variable FindWordVariable()
        {
            foreach (Word.Variable variable in ActiveDocument.Variables)
            {
                if (variable.Name == Name)
                    return variable;
            }
            return null;
        }
    }
}
