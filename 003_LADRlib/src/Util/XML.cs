/*
 * Sorts an XML tree in place. At every node the attributes, then the child nodes, are ordered by
 * name, case-insensitively, and the sort recurses into every child.
 */
using System;
using System.IO;
using System.Web;
using System.Xml;

namespace LADRlib.Util
{
    public abstract class XML
    {
        public static MemoryStream SortXml(MemoryStream memStm)
        {
            memStm.Position = 0;
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.Load(memStm);

            SortXml(inputXmlDoc);

            // Truncating before saving leaves none of the old, longer content after the new XML.
            // The save leaves the position at the end of the written XML, so callers must rewind
            // before reading.
            memStm.SetLength(0);
            inputXmlDoc.Save(memStm);
            return memStm;
        }
        public static void SortXml(XmlDocument document)
        {
            SortXml(document.DocumentElement);
        }

        public static void SortXml(XmlNode rootNode)
        {
            SortAttributes(rootNode.Attributes);
            SortElements(rootNode);

            foreach (XmlNode node in rootNode.ChildNodes)
                SortXml(node);
        }

        public static void SortAttributes(XmlAttributeCollection attribCol)
        {
            if (attribCol == null)
                return;

            bool swapped = true;

            while (swapped)
            {
                swapped = false;

                // Bubble sort: each pass moves a name that compares lower ahead of its neighbour,
                // and passes repeat until one makes no move. Equal names keep their order, and
                // "b","A" becomes "A","b".
                for (int i = 1; i < attribCol.Count; i++)
                    if (String.Compare(attribCol[i].Name, attribCol[i - 1].Name, true) < 0)
                    {
                        attribCol.InsertBefore(attribCol[i], attribCol[i - 1]);
                        swapped = true;
                    }
            }
        }

        public static void SortElements(XmlNode node)
        {
            bool swapped = true;

            while (swapped)
            {
                swapped = false;

                // Text and comment nodes sort by their names "#text" and "#comment", so they move
                // among the elements too.
                for (int i = 1; i < node.ChildNodes.Count; i++)
                    if (String.Compare(node.ChildNodes[i].Name, node.ChildNodes[i - 1].Name, true) < 0)
                    {
                        node.InsertBefore(node.ChildNodes[i], node.ChildNodes[i - 1]);
                        swapped = true;
                    }
            }
        }
    }
}
