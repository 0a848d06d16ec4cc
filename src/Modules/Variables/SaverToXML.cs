/*
 * Keeps a document's variables in a Word custom XML part under a "Variables" root, where each one
 * is a Variable element with Name, Value and Source children. The constructor binds to one such
 * root and creates it when none exists. Load, Save, FindNode and Delete all read or change that
 * single node and match variables by name. ExportFile writes the loaded list to a flat
 * attribute-based XML file beside the document, and ImportXML reads that format back and passes
 * each entry to the Variable's own Save.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

namespace DocMaker.Modules.Variables
{
    class SaverToXML
    {
        readonly Word.Document Document;
        /// <summary>
        /// Root "Variables" node chosen or created by the constructor; every read and write in this
        /// class goes through it.
        /// </summary>
        readonly CustomXMLNode XMLNode;
        public List<Variable> Variables { get; set; }

        readonly string NameSector = "Variables";

        public SaverToXML(Word.Document document)
        {
            Document = document;
            // Starts at -1 so that an empty root (text length 0) still beats the start value and
            // gets picked.
            int maxLengthNode = -1;
            foreach (CustomXMLPart part in Document.CustomXMLParts)
            {
                Console.Write(part.XML);
                CustomXMLNode node = part.SelectSingleNode("/" + NameSector);
                // When several parts hold a root, the one with the longest text wins, and the
                // first wins a tie. For example, parts with text lengths 0 and 12 give the
                // length-12 node.
                if (node != null && node.Text.Length > maxLengthNode)
                {
                    maxLengthNode = node.Text.Length;

                    XMLNode = node;
                }
            }

            if (XMLNode == null)
            {
                // With no existing root, a new part is added holding an empty element, so Save
                // always has a node to append to.
                CustomXMLPart part = Document.CustomXMLParts.Add("<" + NameSector + "></" + NameSector + ">");

                XMLNode = part.SelectSingleNode("/" + NameSector);
            }
        }

        public List<Variable> Load()
        {
            List<Variable> variables = new List<Variable>();

            if (XMLNode == null) return variables;

            // Each child must carry Name, Value and Source elements; Type is not read here.
            foreach (CustomXMLNode node in XMLNode.ChildNodes)
            {
                Variable variable = new Variable()
                {
                    Name = node.SelectSingleNode("Name").Text,
                    Value = node.SelectSingleNode("Value").Text,
                    Source = node.SelectSingleNode("Source").Text,
                };

                variables.Add(variable);
            }

            return variables;
        }

        public void Save(List<Variable> variables)
        {
            // Null and empty lists are both rejected, because the null-coalescing turns null into
            // a count of 0.
            if ((variables?.Count ?? 0) < 1)
            {
                throw new ArgumentException("Коллекция меток пуста или равна null");
            }

            foreach (Variable variable in variables)
            {
                // Each entry is upserted on its own, so later duplicates in the list overwrite
                // earlier ones with the same name.
                Save(variable);
            }
        }

        public void Save(Variable variable)
        {
            CustomXMLNode nodeVariable = FindNode(variable);

            if (nodeVariable == null)
            {
                // AppendChildNode gives no handle to the new element, so LastChild is read right
                // after to get it; the three empty children are then filled in below.
                XMLNode.AppendChildNode("Variable", "", Microsoft.Office.Core.MsoCustomXMLNodeType.msoCustomXMLNodeElement, "");
                nodeVariable = XMLNode.LastChild;

                nodeVariable.AppendChildNode("Name", "", Microsoft.Office.Core.MsoCustomXMLNodeType.msoCustomXMLNodeElement, "");
                nodeVariable.AppendChildNode("Value", "", Microsoft.Office.Core.MsoCustomXMLNodeType.msoCustomXMLNodeElement, "");
                nodeVariable.AppendChildNode("Source", "", Microsoft.Office.Core.MsoCustomXMLNodeType.msoCustomXMLNodeElement, "");
            }

            //Находим и присваиваем имя переменной
            nodeVariable.SelectSingleNode("Name").Text = variable.Name;
            //Находим и присваиваем значение
            nodeVariable.SelectSingleNode("Value").Text = variable.Value;

            nodeVariable.SelectSingleNode("Source").Text = variable.Source;
        }

        private CustomXMLNode FindNode(Variable variable)
        {
            // Returns the first child whose Name matches; later duplicates are never reached.
            foreach (CustomXMLNode node in XMLNode.ChildNodes)
            {
                if (node.SelectSingleNode("Name")?.Text == variable.Name) //Сравнение на случай если дочернего узла просто не будет
                {
                    return node;
                }
            }

            return null;
        }

        public void Delete(Variable variable)
        {
            // Deleting a name that isn't stored does nothing.
            FindNode(variable)?.Delete();
        }

        public void ExportFile()
        {
            List<Variable> variables = Load();

            // An unsaved document has no file on disk and so no folder to export into.
            if (!File.Exists(Document.FullName))
            {
                System.Windows.Forms.MessageBox.Show("Сохраните файл перед экспортом", "Сохраните файл", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }

            // For example, C:\Docs\Report.docx gives C:\Docs\Report_variables.xml.
            string path = Path.Combine(Document.Path, Path.GetFileNameWithoutExtension(Document.FullName) + "_variables.xml");

            XDocument xdoc = new XDocument();
            XElement xVariables = new XElement("variables");

            foreach (Variable item in variables)
            {
                XElement xVariable = new XElement("variable");

                XAttribute xName = new XAttribute("name", item.Name);
                // Type is written here even though Load does not fill it from the custom XML part.
                XAttribute xType = new XAttribute("type", item.Type);
                XAttribute xValue = new XAttribute("value", item.Value);
                XAttribute xSource = new XAttribute("source", item.Source);

                xVariable.Add(xName);
                xVariable.Add(xType);
                xVariable.Add(xValue);
                xVariable.Add(xSource);

                xVariables.Add(xVariable);
            }
            xdoc.Add(xVariables);

            try
            {
                xdoc.Save(path);
                // The /select switch makes Explorer open the folder with the new file highlighted.
                string argument = "/select, \"" + path + "\"";
                Process.Start("explorer.exe", argument);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Не удалось сохранить файл\n" + ex.Message, "Ошибка сохранения", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        public void ImportXML(string path)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(path);

            List<Variable> variables = new List<Variable>();

            XmlElement nodeRoot = xDoc.DocumentElement;

            if (nodeRoot != null && nodeRoot.Name == "variables")
            {
                // Only direct children named "variable" count; comments and other elements are
                // skipped by the name check.
                foreach (XmlNode nodeVariable in nodeRoot)
                {
                    if (nodeVariable.Name != "variable")
                        continue;

                    Variable variable = new Variable();

                    // Each variable element must carry name, value and source attributes; the type
                    // attribute is not read back.
                    XmlNode nodeName = nodeVariable.Attributes.GetNamedItem("name");
                    XmlNode nodeValue = nodeVariable.Attributes.GetNamedItem("value");
                    XmlNode nodeSource = nodeVariable.Attributes.GetNamedItem("source");

                    variable.Source = nodeSource.InnerText;
                    variable.Name = nodeName.InnerText;
                    variable.Value = nodeValue.InnerText;

                    variables.Add(variable);
                }
            }

            // Each entry saves as every other path does, to the XML store and the Word variable;
            // imported entries are merged by name, so existing names are overwritten and the rest
            // are appended.
            foreach (Variable item in variables)
            {
                item.Save();
            }
        }
    }
}
