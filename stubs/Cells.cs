// Stand-in for the paid Aspose.Cells: only the members that OfficeOpt calls, handing the work to
// ClosedXML. Workbooks are read and written as .xlsx.
namespace Aspose.Cells
{
    using System.Collections.Generic;
    using System.Linq;
    using ClosedXML.Excel;

    public class Workbook
    {
        private readonly XLWorkbook book;

        /// <summary>
        /// A new workbook holding one empty sheet.
        /// </summary>
        public Workbook()
        {
            book = new XLWorkbook();
            book.AddWorksheet("Sheet1");
        }

        public Workbook(string path)
        {
            book = new XLWorkbook(path);
        }

        public List<Worksheet> Worksheets
        {
            get { return book.Worksheets.Select(sheet => new Worksheet(sheet)).ToList(); }
        }

        /// <summary>
        /// Appends a copy of every sheet of other after this workbook's sheets. A name this
        /// workbook already has gets " (n)" added.
        /// </summary>
        public void Combine(Workbook other)
        {
            foreach (IXLWorksheet sheet in other.book.Worksheets)
            {
                string name = sheet.Name;
                for (int n = 2; book.Worksheets.Contains(name); n++)
                {
                    name = sheet.Name + " (" + n + ")";
                }
                sheet.CopyTo(book, name);
            }
        }

        public void Save(string path)
        {
            book.SaveAs(path);
        }
    }

    public class Worksheet
    {
        private IXLWorksheet sheet;

        internal Worksheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public string Name
        {
            get { return sheet.Name; }
            set { sheet.Name = value; }
        }

        /// <summary>
        /// This sheet's content becomes a copy of source's, in this sheet's place and under this
        /// sheet's name.
        /// </summary>
        public void Copy(Worksheet source)
        {
            XLWorkbook book = (XLWorkbook)sheet.Workbook;
            string name = sheet.Name;
            int position = sheet.Position;
            sheet.Delete();
            sheet = source.sheet.CopyTo(book, name, position);
        }
    }
}
