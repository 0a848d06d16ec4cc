// Stand-in for Office core (Microsoft.Office.Core): custom XML parts, theme colours, the file dialog and shared enumerations.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1, msoTriStateMixed = -2, msoTriStateToggle = -3 }

    public enum MsoShapeType { msoChart = 3, msoPicture = 13 }

    public enum MsoCustomXMLNodeType { msoCustomXMLNodeElement = 1, msoCustomXMLNodeAttribute = 2, msoCustomXMLNodeText = 3 }

    public enum MsoFileDialogType { msoFileDialogOpen = 1, msoFileDialogSaveAs = 2, msoFileDialogFilePicker = 3, msoFileDialogFolderPicker = 4 }

    public enum MsoThemeColorSchemeIndex
    {
        msoThemeDark1 = 1, msoThemeLight1, msoThemeDark2, msoThemeLight2, msoThemeAccent1, msoThemeAccent2,
        msoThemeAccent3, msoThemeAccent4, msoThemeAccent5, msoThemeAccent6, msoThemeHyperlink, msoThemeFollowedHyperlink
    }

    /// <summary>A custom XML part of a document: an XML document of its own.</summary>
    public class CustomXMLPart
    {
        internal readonly XmlDocument Xml = new XmlDocument();

        internal CustomXMLPart(string xml) { Xml.LoadXml(xml); }

        public string XML => Xml.OuterXml;

        public CustomXMLNode SelectSingleNode(string XPath) => CustomXMLNode.Wrap(Xml.SelectSingleNode(XPath));
    }

    public class CustomXMLParts : IEnumerable<CustomXMLPart>
    {
        readonly List<CustomXMLPart> parts;

        internal CustomXMLParts(List<CustomXMLPart> parts) { this.parts = parts; }

        public int Count => parts.Count;

        /// <summary>
        /// SchemaCollection is ignored and the XML is parsed at once, so Add() with no text throws
        /// in this stub, whereas Office accepts it and gives an empty part.
        /// </summary>
        public CustomXMLPart Add(string XML = "", object SchemaCollection = null)
        {
            var part = new CustomXMLPart(XML);
            parts.Add(part);
            return part;
        }

        public IEnumerator<CustomXMLPart> GetEnumerator() => parts.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CustomXMLNode
    {
        readonly XmlNode node;

        CustomXMLNode(XmlNode node) { this.node = node; }

        internal static CustomXMLNode Wrap(XmlNode node) => node == null ? null : new CustomXMLNode(node);

        public string Text
        {
            get => node.InnerText;
            set => node.InnerText = value ?? "";
        }

        public CustomXMLNodes ChildNodes => new CustomXMLNodes(node.ChildNodes.Cast<XmlNode>().Select(Wrap).ToList());

        public CustomXMLNode LastChild => Wrap(node.LastChild);

        public CustomXMLNode SelectSingleNode(string XPath) => Wrap(node.SelectSingleNode(XPath));

        public void AppendChildNode(string Name = "", string NamespaceURI = "", MsoCustomXMLNodeType NodeType = MsoCustomXMLNodeType.msoCustomXMLNodeElement, string NodeValue = "")
        {
            var document = node.OwnerDocument ?? (XmlDocument)node;
            // A node type of attribute still makes an element in this stub, while Office adds an
            // attribute to the node.
            XmlNode child = NodeType == MsoCustomXMLNodeType.msoCustomXMLNodeText
                ? (XmlNode)document.CreateTextNode(NodeValue)
                : document.CreateElement(Name, NamespaceURI);
            if (NodeType == MsoCustomXMLNodeType.msoCustomXMLNodeElement && !string.IsNullOrEmpty(NodeValue)) child.InnerText = NodeValue;
            node.AppendChild(child);
        }

        public void Delete()
        {
            node.ParentNode?.RemoveChild(node);
        }
    }

    public class CustomXMLNodes : IEnumerable<CustomXMLNode>
    {
        readonly List<CustomXMLNode> nodes;

        internal CustomXMLNodes(List<CustomXMLNode> nodes) { this.nodes = nodes; }

        public IEnumerator<CustomXMLNode> GetEnumerator() => nodes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The document theme: the colours of the default Office theme.</summary>
    public class OfficeTheme
    {
        public ThemeColorScheme ThemeColorScheme { get; } = new ThemeColorScheme();
    }

    public class ThemeColorScheme
    {
        static readonly int[] Rgb = { 0x000000, 0xFFFFFF, 0x44546A, 0xE7E6E6, 0x4472C4, 0xED7D31, 0xA5A5A5, 0xFFC000, 0x5B9BD5, 0x70AD47, 0x0563C1, 0x954F72 };

        public ThemeColor Colors(MsoThemeColorSchemeIndex Index)
        {
            int rgb = Rgb[(int)Index - 1];
            // Office keeps colours as R + G*256 + B*65536.
            return new ThemeColor((rgb >> 16) + (rgb & 0xFF00) + ((rgb & 0xFF) << 16));
        }
    }

    public class ThemeColor
    {
        internal ThemeColor(int rgb) { RGB = rgb; }

        public int RGB { get; }
    }

    /// <summary>Office's folder picker, the one file dialog the add-in asks for: a WinForms folder browser. Show returns -1 on OK, 0 on cancel.</summary>
    public class FileDialog
    {
        public string Title { get; set; } = "";

        public string ButtonName { get; set; } = "";

        public string InitialFileName { get; set; } = "";

        public FileDialogSelectedItems SelectedItems { get; } = new FileDialogSelectedItems();

        /// <summary>
        /// ButtonName is not used by this stub, while Office shows it as the caption of the OK
        /// button.
        /// </summary>
        public int Show()
        {
            SelectedItems.Items.Clear();
            using (var dialog = new FolderBrowserDialog { Description = Title, SelectedPath = InitialFileName })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return 0;
                SelectedItems.Items.Add(dialog.SelectedPath);
                return -1;
            }
        }
    }

    public class FileDialogSelectedItems
    {
        internal readonly List<string> Items = new List<string>();

        public int Count => Items.Count;

        public string Item(int Index) => Items[Index - 1];
    }
}
