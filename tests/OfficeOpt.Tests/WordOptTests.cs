/*
 * xUnit tests for WordOpt that write small .docx files with the Open XML SDK, pass them through
 * the split, append, break and merge operations, and flatten each result into one string. MakeDoc
 * builds the inputs with a header shared by all sections and a paragraph style whose id differs
 * from its name. Read joins the body's paragraphs with the header texts, and SectionCount checks
 * that a split part holds exactly one section. These three helpers turn every expected outcome
 * into a simple string or count comparison.
 */
namespace OfficeOpt.Tests
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.Wordprocessing;
    using OfficeOpt.Model;
    using Xunit;

    public class WordOptTests
    {
        /// <summary>
        /// A document with one section per string array, each under a header with the given text.
        /// A paragraph written "# text" takes style "H1", which is named "heading 1".
        /// </summary>
        private static string MakeDoc(string folder, string name, string header, params string[][] sections)
        {
            string path = Path.Combine(folder, name);
            using (WordprocessingDocument document = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = document.AddMainDocumentPart();
                // The id H1 differs from the name "heading 1", so heading detection has to go by
                // the style's name, not its id.
                main.AddNewPart<StyleDefinitionsPart>().Styles = new Styles(new Style(new StyleName { Val = "heading 1" }) { Type = StyleValues.Paragraph, StyleId = "H1" });
                // One header part is shared: every section's properties point to the same
                // relationship id.
                HeaderPart headerPart = main.AddNewPart<HeaderPart>();
                headerPart.Header = new Header(new Paragraph(new Run(new Text(header))));
                Body body = new Body();
                for (int i = 0; i < sections.Length; i++)
                {
                    foreach (string text in sections[i])
                    {
                        ParagraphProperties properties = text.StartsWith("# ") ? new ParagraphProperties(new ParagraphStyleId { Val = "H1" }) : new ParagraphProperties();
                        body.AppendChild(new Paragraph(properties, new Run(new Text(text.TrimStart('#', ' ')))));
                    }
                    SectionProperties section = new SectionProperties(new HeaderReference { Type = HeaderFooterValues.Default, Id = main.GetIdOfPart(headerPart) });
                    // Every section but the last ends in an otherwise empty paragraph that carries
                    // its section properties; the last section's properties sit directly in the
                    // body, as the format requires.
                    body.AppendChild(i < sections.Length - 1 ? new Paragraph(new ParagraphProperties(section)) : (OpenXmlElement)section);
                }
                main.Document = new Document(body);
            }
            return path;
        }

        /// <summary>
        /// The body's non-empty paragraphs, then the headers, joined by "|".
        /// </summary>
        private static string Read(string path)
        {
            using (WordprocessingDocument document = WordprocessingDocument.Open(path, false))
            {
                MainDocumentPart main = document.MainDocumentPart;
                // Only top-level body paragraphs are read, so a paragraph holding nothing but
                // section properties gives an empty string, which the length filter then drops.
                IEnumerable<string> texts = main.Document.Body.Elements<Paragraph>().Select(paragraph => paragraph.InnerText);
                // Header texts follow all body texts, in the order of the header parts, each
                // prefixed with "header:".
                return string.Join("|", texts.Concat(main.HeaderParts.Select(part => "header:" + part.Header.InnerText)).Where(text => text.Length > 0));
            }
        }

        private static int SectionCount(string path)
        {
            using (WordprocessingDocument document = WordprocessingDocument.Open(path, false))
            {
                // Descendants finds properties inside paragraphs as well as directly in the body,
                // so a count of 1 means no section break remains.
                return document.MainDocumentPart.Document.Body.Descendants<SectionProperties>().Count();
            }
        }

        [Fact]
        public void WordSplit_WordSplitBySection_AndWordSplitByNum_WriteOneFilePerSection()
        {
            string path = MakeDoc(ExcelOptTests.NewFolder(), "r.docx", "H", new[] { "one" }, new[] { "two" });

            // All three split calls, including WordSplitByNum with arguments 1 and 1, must give
            // the same two files, each with one section and the header kept.
            foreach (ModWordSplit result in new[] { new WordOpt().WordSplit(path), new WordOpt().WordSplitBySection(path), new WordOpt().WordSplitByNum(path, 1, 1) })
            {
                Assert.True(result.resBool, result.resStr);
                Assert.Equal(new[] { "one|header:H", "two|header:H" }, result.extResults.Select(part => Read(part.resStr)));
                Assert.All(result.extResults, part => Assert.Equal(1, SectionCount(part.resStr)));
            }
        }

        [Fact]
        public void AppendDocument_AddsSourceAfterDestination()
        {
            string folder = ExcelOptTests.NewFolder();
            Aspose.Words.Document destination = new Aspose.Words.Document(MakeDoc(folder, "a.docx", "A", new[] { "a1", "a2" }));
            Aspose.Words.Document source = new Aspose.Words.Document(MakeDoc(folder, "b.docx", "B", new[] { "# b1" }));

            new WordOpt().AppendDocument(destination, source, Aspose.Words.ImportFormatMode.UseDestinationStyles);
            destination.Save(Path.Combine(folder, "out.docx"));

            // The source's paragraphs follow the destination's, and each keeps its own header, so
            // both header:A and header:B appear.
            Assert.Equal("a1|a2|b1|header:A|header:B", Read(Path.Combine(folder, "out.docx")));
        }

        [Fact]
        public void BreakDocument_WritesOnePartPerHeading1()
        {
            string folder = ExcelOptTests.NewFolder();
            // The first section has "lead" before any heading, then two headings; the second
            // section starts with a heading.
            string path = MakeDoc(folder, "r.docx", "H", new[] { "lead", "# Intro", "body", "# Next", "end" }, new[] { "# Last" });

            List<string> parts = new WordOpt().BreakDocument(path, folder, "r");

            // Parts are named with the base name, a running number and the heading text, as
            // r(1Intro).docx. Text before the first heading joins the first part.
            Assert.Equal(new[] { Path.Combine(folder, "r(1Intro).docx"), Path.Combine(folder, "r(2Next).docx"), Path.Combine(folder, "r(3Last).docx") }, parts);
            Assert.Equal("lead|Intro|body|header:H", Read(parts[0]));
            // The part for "# Next" stops at the section break rather than running on into "#
            // Last".
            Assert.Equal("Next|end|header:H", Read(parts[1]));
            Assert.Equal(1, SectionCount(parts[1]));
        }

        [Fact]
        public void MergeDocument_WritesAllBesideTheFirst()
        {
            string folder = ExcelOptTests.NewFolder();
            List<string> paths = new List<string> { MakeDoc(folder, "a.docx", "A", new[] { "a" }), MakeDoc(folder, "b.docx", "B", new[] { "b" }), MakeDoc(folder, "c.docx", "C", new[] { "c" }) };

            // MergeDocument is static and writes the given name into the first path's folder,
            // returning the full path.
            string merged = WordOpt.MergeDocument(paths, "m.docx");

            Assert.Equal(Path.Combine(folder, "m.docx"), merged);
            // Contents follow the list order, and every input keeps its own header.
            Assert.Equal("a|b|c|header:A|header:B|header:C", Read(merged));
        }

        [Fact]
        public void MissingFile_SplitRemovesItsFolder_AndBreakDocumentReturnsNull()
        {
            string folder = ExcelOptTests.NewFolder();
            string missing = Path.Combine(folder, "missing.docx");

            ModWordSplit result = new WordOpt().WordSplitBySection(missing, Path.Combine(folder, "parts"));

            Assert.False(result.resBool);
            // A missing input is reported through resStr starting with "false|Error,", and the
            // requested output folder must not be left behind.
            Assert.StartsWith("false|Error,", result.resStr);
            Assert.False(Directory.Exists(Path.Combine(folder, "parts")));
            // BreakDocument signals the same failure by returning null instead of a list.
            Assert.Null(new WordOpt().BreakDocument(missing, folder, "missing"));
        }
    }
}
