/*
 * Runs two split operations from the command line: args[0] is a workbook passed to BookSplit and
 * args[1] a Word file passed to WordSplitBySection. Each overall result is printed, followed by
 * one indented line per part.
 */
namespace OfficeOpt.Example
{
    using System;
    using OfficeOpt.Model;

    /// <summary>
    /// dotnet run --project example -- book.xlsx report.docx
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Both arguments are required; with fewer than two, indexing args throws before
            // anything is written.
            ModBookSplit book = new ExcelOpt().BookSplit(args[0]);
            Console.WriteLine("BookSplit: " + book.resBool + " " + book.resStr);
            // extResults may be null, and then the per-part lines are skipped.
            book.extResults?.ForEach(part => Console.WriteLine("  " + part.resBool + " " + part.resStr));

            ModWordSplit report = new WordOpt().WordSplitBySection(args[1]);
            Console.WriteLine("WordSplitBySection: " + report.resBool + " " + report.resStr);
            report.extResults?.ForEach(part => Console.WriteLine("  " + part.resBool + " " + part.resStr));
        }
    }
}
