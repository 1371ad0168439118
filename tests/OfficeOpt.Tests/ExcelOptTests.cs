/*
 * xUnit tests for ExcelOpt that build small workbooks with ClosedXML in a fresh temporary folder,
 * call the combine and split operations, and read back cell A1 of every sheet. Each input stamps
 * its own file and sheet name into A1, so a result shows which input each sheet came from and in
 * what order. NewFolder is also used by the Word tests.
 */
namespace OfficeOpt.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using ClosedXML.Excel;
    using OfficeOpt.Model;
    using Xunit;

    public class ExcelOptTests
    {
        /// <summary>
        /// Each call makes a new GUID-named folder under the temp path, so tests never see each
        /// other's files.
        /// </summary>
        internal static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "OfficeOpt", Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>
        /// A workbook whose every sheet holds "name:sheet" in A1.
        /// </summary>
        private static string MakeBook(string folder, string name, params string[] sheets)
        {
            string path = Path.Combine(folder, name);
            using (XLWorkbook book = new XLWorkbook())
            {
                foreach (string sheet in sheets)
                {
                    book.AddWorksheet(sheet).Cell("A1").Value = name + ":" + sheet;
                }
                book.SaveAs(path);
            }
            return path;
        }

        /// <summary>
        /// Returns one entry per sheet, in workbook order, so comparing arrays checks both the
        /// sheet count and the order.
        /// </summary>
        private static string[] Cells(string path)
        {
            using (XLWorkbook book = new XLWorkbook(path))
            {
                return book.Worksheets.Select(sheet => sheet.Cell("A1").GetString()).ToArray();
            }
        }

        [Fact]
        public void BookCombine_TwoFiles_WritesNewBesideFirst()
        {
            string folder = NewFolder();
            string first = MakeBook(folder, "a.xlsx", "Sheet1", "Data");
            string second = MakeBook(folder, "b.xlsx", "Sheet1");

            ExtResult result = new ExcelOpt().BookCombine(first, second);

            Assert.True(result.resBool, result.resStr);
            // The output is expected beside the first file and named "New_" plus that file's name.
            // The first file's sheets come before the second's, and the repeated name Sheet1 must
            // not stop the merge.
            Assert.Equal(Path.Combine(folder, "New_a.xlsx"), result.resStr);
            Assert.Equal(new[] { "a.xlsx:Sheet1", "a.xlsx:Data", "b.xlsx:Sheet1" }, Cells(result.resStr));
        }

        [Fact]
        public void BookCombine_List_WritesInListOrderIntoFolder_AndFailsOnEmptyList()
        {
            string folder = NewFolder();
            string output = NewFolder();
            List<string> paths = new List<string> { MakeBook(folder, "c.xlsx", "S"), MakeBook(folder, "a.xlsx", "S"), MakeBook(folder, "b.xlsx", "S") };

            ExtResult result = new ExcelOpt().BookCombine(paths, output);

            Assert.True(result.resBool, result.resStr);
            // The output name comes from the first path in the list, c.xlsx, not the
            // alphabetically first one, and sheets follow the list order. An empty list must
            // report failure rather than throw.
            Assert.Equal(Path.Combine(output, "New_c.xlsx"), result.resStr);
            Assert.Equal(new[] { "c.xlsx:S", "a.xlsx:S", "b.xlsx:S" }, Cells(result.resStr));
            Assert.False(new ExcelOpt().BookCombine(new List<string>()).resBool);
        }

        [Fact]
        public void BookSplit_WritesOneFilePerSheet()
        {
            string path = MakeBook(NewFolder(), "a.xlsx", "One", "Two");

            ModBookSplit result = new ExcelOpt().BookSplit(path);

            Assert.True(result.resBool, result.resStr);
            // Each part is named after the book's base name and its sheet, as a_One.xlsx, and
            // holds only that sheet.
            Assert.Equal(new[] { "a_One.xlsx", "a_Two.xlsx" }, result.extResults.Select(part => Path.GetFileName(part.resStr)));
            Assert.Equal(new[] { "a.xlsx:One" }, Cells(result.extResults[0].resStr));
            Assert.Equal(new[] { "a.xlsx:Two" }, Cells(result.extResults[1].resStr));
        }

        [Fact]
        public void BookSplit_MissingFile_ReportsErrorRemovesFolderAndLogs()
        {
            string folder = NewFolder();
            string target = Path.Combine(folder, "parts");

            ModBookSplit result = new ExcelOpt().BookSplit(Path.Combine(folder, "missing.xlsx"), target);

            Assert.False(result.resBool);
            // The second argument is the target folder; after a failure it must no longer exist.
            Assert.StartsWith("false|Error,", result.resStr);
            Assert.False(Directory.Exists(target));
            // Reads today's file under the test host's base directory, where Logger writes. If the
            // call and this read fall on either side of midnight, the file names differ.
            string log = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Log", DateTime.Now.ToString("yyyy-MM-dd") + ".log"));
            Assert.Contains("[ERROR] AspExcel DataToExcel", log);
            Assert.Contains("missing.xlsx", log);
        }
    }
}
