// Stand-in for the paid Aspose.Words: an in-memory node tree with only the members that OfficeOpt
// calls, reading and writing .docx through DocumentFormat.OpenXml. It carries the body, sections
// with their page setup, headers and footers, and styles; other parts (images, numbering, notes)
// are not carried.
namespace Aspose.Words
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;
    using W = DocumentFormat.OpenXml.Wordprocessing;

    public enum ImportFormatMode
    {
        UseDestinationStyles
    }

    public enum SaveFormat
    {
        Docx
    }

    public enum StyleIdentifier
    {
        Other,
        Heading1
    }

    /// <summary>
    /// A node keeps the XML that it stands for and the document whose styles that XML names.
    /// </summary>
    public class Node
    {
        internal OpenXmlElement Xml;
        internal Document Document;

        internal Node(Document document, OpenXmlElement xml)
        {
            Document = document;
            Xml = xml;
        }

        internal virtual Node Copy(Document document, bool deep)
        {
            Node copy = (Node)MemberwiseClone();
            copy.Document = document;
            copy.Xml = Xml?.CloneNode(true);
            return copy;
        }

        internal virtual IEnumerable<OpenXmlElement> Elements()
        {
            return Xml == null ? Enumerable.Empty<OpenXmlElement>() : new[] { Xml };
        }
    }

    public class CompositeNode : Node, IEnumerable<Node>
    {
        private List<Node> children = new List<Node>();

        internal CompositeNode(Document document, OpenXmlElement xml) : base(document, xml)
        {
        }

        public IEnumerable<Node> ChildNodes
        {
            get { return children; }
        }

        public Node FirstChild
        {
            get { return children.FirstOrDefault(); }
        }

        public void AppendChild(Node node)
        {
            // The node is added as it is. Aspose.Words first removes a node from its current
            // parent and throws for a node created by another document; this stub keeps no parent
            // and checks no document, so one node can sit in two child lists.
            children.Add(node);
        }

        public void RemoveChild(Node node)
        {
            children.Remove(node);
        }

        public void RemoveAllChildren()
        {
            children.Clear();
        }

        internal override Node Copy(Document document, bool deep)
        {
            CompositeNode copy = (CompositeNode)base.Copy(document, deep);
            copy.children = deep ? children.Select(child => child.Copy(document, true)).ToList() : new List<Node>();
            return copy;
        }

        internal override IEnumerable<OpenXmlElement> Elements()
        {
            return base.Elements().Concat(children.SelectMany(child => child.Elements()));
        }

        public IEnumerator<Node> GetEnumerator()
        {
            return children.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Document : CompositeNode
    {
        internal W.Styles Styles;

        /// <summary>
        /// A new document: one section whose body holds one empty paragraph.
        /// </summary>
        public Document() : base(null, null)
        {
            Document = this;
            Styles = new W.Styles();
            Section section = new Section(this, new W.SectionProperties());
            section.AppendChild(new Body(this));
            section.Body.AppendChild(new Paragraph(this, new W.Paragraph()));
            AppendChild(section);
        }

        /// <summary>
        /// Loads a .docx. The body is cut into sections where section properties end them.
        /// </summary>
        public Document(string path) : base(null, null)
        {
            Document = this;
            // Only Word Open XML packages open here, through WordprocessingDocument. Aspose.Words
            // detects the format and also loads files such as .doc, .rtf or .html.
            using (WordprocessingDocument file = WordprocessingDocument.Open(path, false))
            {
                MainDocumentPart main = file.MainDocumentPart;
                Styles = (W.Styles)main.StyleDefinitionsPart?.Styles?.CloneNode(true) ?? new W.Styles();
                Body body = new Body(this);
                foreach (OpenXmlElement block in main.Document.Body.Elements())
                {
                    W.SectionProperties end = block as W.SectionProperties ?? (block as W.Paragraph)?.ParagraphProperties?.SectionProperties;
                    if (!(block is W.SectionProperties))
                    {
                        OpenXmlElement xml = block.CloneNode(true);
                        (xml as W.Paragraph)?.ParagraphProperties?.SectionProperties?.Remove();
                        body.AppendChild(xml is W.Paragraph ? new Paragraph(this, xml) : new Node(this, xml));
                    }
                    if (end != null || block == main.Document.Body.LastChild)
                    {
                        AppendChild(LoadSection(main, end ?? new W.SectionProperties(), body));
                        body = new Body(this);
                    }
                }
            }
        }

        public IEnumerable<Section> Sections
        {
            get { return ChildNodes.OfType<Section>(); }
        }

        public Node ImportNode(Node node, bool deep)
        {
            return ImportNode(node, deep, ImportFormatMode.UseDestinationStyles);
        }

        /// <summary>
        /// A copy of node for this document. Styles that the copy names and this document lacks
        /// are copied in; where both have a style, this document's stays.
        /// </summary>
        public Node ImportNode(Node node, bool deep, ImportFormatMode mode)
        {
            Node copy = node.Copy(this, deep);
            Stack<string> ids = new Stack<string>(copy.Elements().SelectMany(xml => xml.Descendants())
                .Where(xml => xml is W.ParagraphStyleId || xml is W.RunStyle || xml is W.TableStyle)
                .Select(xml => ((W.StringType)xml).Val?.Value));
            while (ids.Count > 0)
            {
                string id = ids.Pop();
                W.Style style = FindStyle(node.Document.Styles, id);
                if (style != null && FindStyle(Styles, id) == null)
                {
                    Styles.AppendChild((W.Style)style.CloneNode(true));
                    ids.Push(style.BasedOn?.Val?.Value);
                    ids.Push(style.LinkedStyle?.Val?.Value);
                    ids.Push(style.NextParagraphStyle?.Val?.Value);
                }
            }
            return copy;
        }

        public void Save(string path, SaveFormat format)
        {
            // The format argument is ignored and this stub always writes .docx, whereas
            // Aspose.Words writes whichever format SaveFormat names.
            Save(path);
        }

        /// <summary>
        /// Writes a .docx with the sections in order. Each section but the last ends in a paragraph
        /// that holds its section properties, as the format asks.
        /// </summary>
        public void Save(string path)
        {
            using (WordprocessingDocument file = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = file.AddMainDocumentPart();
                main.AddNewPart<StyleDefinitionsPart>().Styles = (W.Styles)Styles.CloneNode(true);
                W.Body body = new W.Body();
                List<Section> sections = Sections.ToList();
                foreach (Section section in sections)
                {
                    W.SectionProperties properties = (W.SectionProperties)section.Xml.CloneNode(true);
                    int index = 0;
                    foreach (HeaderFooter headerFooter in section.HeadersFooters)
                    {
                        OpenXmlPart part = headerFooter.Xml is W.Header ? (OpenXmlPart)main.AddNewPart<HeaderPart>() : main.AddNewPart<FooterPart>();
                        using (Stream stream = part.GetStream())
                        {
                            ((OpenXmlPartRootElement)headerFooter.Xml.CloneNode(true)).Save(stream);
                        }
                        W.HeaderFooterReferenceType reference = (W.HeaderFooterReferenceType)headerFooter.Reference.CloneNode(true);
                        reference.Id = main.GetIdOfPart(part);
                        properties.InsertAt(reference, index++);
                    }
                    OpenXmlElement last = null;
                    foreach (Node node in section.Body?.ChildNodes ?? Enumerable.Empty<Node>())
                    {
                        last = body.AppendChild(node.Xml.CloneNode(true));
                    }
                    if (section == sections.Last())
                    {
                        body.AppendChild(properties);
                    }
                    else
                    {
                        W.Paragraph paragraph = last as W.Paragraph ?? body.AppendChild(new W.Paragraph());
                        (paragraph.ParagraphProperties ??= new W.ParagraphProperties()).AppendChild(properties);
                    }
                }
                main.Document = new W.Document(body);
            }
        }

        private Section LoadSection(MainDocumentPart main, W.SectionProperties end, Body body)
        {
            Section section = new Section(this, (W.SectionProperties)end.CloneNode(true));
            foreach (W.HeaderFooterReferenceType reference in section.Xml.Elements<W.HeaderFooterReferenceType>().ToList())
            {
                OpenXmlElement xml = main.GetPartById(reference.Id).RootElement.CloneNode(true);
                section.HeadersFooters.Add(new HeaderFooter(this, xml, reference));
                reference.Remove();
            }
            section.AppendChild(body);
            return section;
        }

        internal static W.Style FindStyle(W.Styles styles, string id)
        {
            return id == null ? null : styles.Elements<W.Style>().FirstOrDefault(style => style.StyleId == id);
        }
    }

    public class Section : CompositeNode
    {
        internal Section(Document document, W.SectionProperties properties) : base(document, properties)
        {
        }

        public Body Body
        {
            get { return ChildNodes.OfType<Body>().FirstOrDefault(); }
        }

        public List<HeaderFooter> HeadersFooters { get; private set; } = new List<HeaderFooter>();

        internal override Node Copy(Document document, bool deep)
        {
            Section copy = (Section)base.Copy(document, deep);
            copy.HeadersFooters = deep ? HeadersFooters.Select(headerFooter => (HeaderFooter)headerFooter.Copy(document, true)).ToList() : new List<HeaderFooter>();
            return copy;
        }

        internal override IEnumerable<OpenXmlElement> Elements()
        {
            return base.Elements().Concat(HeadersFooters.SelectMany(headerFooter => headerFooter.Elements()));
        }
    }

    public class Body : CompositeNode
    {
        internal Body(Document document) : base(document, null)
        {
        }
    }

    /// <summary>
    /// A header or footer: its part's root element, and the reference that ties it to a section.
    /// </summary>
    public class HeaderFooter : Node
    {
        internal readonly W.HeaderFooterReferenceType Reference;

        internal HeaderFooter(Document document, OpenXmlElement xml, W.HeaderFooterReferenceType reference) : base(document, xml)
        {
            Reference = reference;
        }
    }

    public class Paragraph : Node
    {
        internal Paragraph(Document document, OpenXmlElement xml) : base(document, xml)
        {
        }

        /// <summary>
        /// Heading1 when the paragraph's style is named "heading 1", whatever its id.
        /// </summary>
        public ParagraphFormat ParagraphFormat
        {
            get
            {
                string id = ((W.Paragraph)Xml).ParagraphProperties?.ParagraphStyleId?.Val?.Value;
                W.Style style = Document.FindStyle(Document.Styles, id);
                bool heading1 = string.Equals(style?.StyleName?.Val?.Value, "heading 1", StringComparison.OrdinalIgnoreCase);
                return new ParagraphFormat { StyleIdentifier = heading1 ? StyleIdentifier.Heading1 : StyleIdentifier.Other };
            }
        }

        /// <summary>
        /// The paragraph's text followed by its paragraph mark "\r".
        /// </summary>
        public string GetText()
        {
            return string.Concat(Xml.Descendants<W.Text>().Select(text => text.Text)) + "\r";
        }
    }

    public class ParagraphFormat
    {
        /// <summary>
        /// Aspose.Words lets callers set StyleIdentifier to restyle the paragraph. Here the setter
        /// is internal, and each ParagraphFormat read builds a new object, so nothing is written
        /// back to the paragraph.
        /// </summary>
        public StyleIdentifier StyleIdentifier { get; internal set; }
    }

    public class NodeImporter
    {
        private readonly Document destination;
        private readonly ImportFormatMode mode;

        public NodeImporter(Document source, Document destination, ImportFormatMode mode)
        {
            this.destination = destination;
            this.mode = mode;
        }

        public Node ImportNode(Node node, bool deep)
        {
            return destination.ImportNode(node, deep, mode);
        }
    }
}
