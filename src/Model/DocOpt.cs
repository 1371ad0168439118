/*
 * Result holders for the workbook and Word split calls. resBool starts false and becomes true once
 * a split finishes, and extResults carries one entry per written part.
 */
namespace OfficeOpt.Model
{
    using System.Collections.Generic;


    public class ModBookSplit
    {
        public ModBookSplit()
        {
            this.resBool = false;
        }

        public bool resBool { get; set; }

        public string resStr { get; set; }

        /// <summary>
        /// Set only when the split call creates the output folder itself, so its catch block
        /// deletes only that folder.
        /// </summary>
        public string CombineFodlerPath { get; set; }

        public string _timestamp { get; set; }

        public List<ExtResult> extResults { get; set; }
    }


    public class ModWordSplit
    {
        public ModWordSplit()
        {
            this.resBool = false;
        }

        public bool resBool { get; set; }

        public string resStr { get; set; }

        public string CombineFodlerPath { get; set; }

        public string _timestamp { get; set; }

        public List<ExtResult> extResults { get; set; }
    }
}
