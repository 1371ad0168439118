/*
 * Wraps Aspose.Cells and Aspose.Words to merge and split workbooks and Word documents on disk.
 * ExcelOpt and the Word split methods report outcomes through resBool and resStr and never
 * rethrow. Split methods make a folder beside the source, named with Common.GetTimeStamp, and
 * write one file per sheet or section. BreakDocument cuts a document at each Heading 1 paragraph:
 * PrepareCurrentSection starts target sections that keep headers and footers, and SaveDocument
 * writes each part and then empties the shared target document. MergeDocument and AppendDoc go the
 * other way, appending the sections of later files onto the first.
 */
namespace OfficeOpt
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using Aspose.Cells;
    using OfficeOpt.Model;

    public class ExcelOpt
    {
        // 设置基本路径
        private static string basePath;
        /// <summary>
        /// Log tag passed to each Logger call in ExcelOpt.
        /// </summary>
        private static readonly string Application = "AspExcel";

        public ExcelOpt()
        {
        }

        /// <summary>
        /// 工作簿 - 合并（必须相同版本，才可以合并）
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="secondFilePath"></param>
        /// <returns></returns>
        public ExtResult BookCombine(string filePath, string secondFilePath, string newFilePath = null)
        {
            // resBool stays false unless the saved file is on disk afterwards, and then resStr
            // holds its path. A missing file leaves "-1|..." in resStr, and an exception leaves
            // "false|Error," plus the message, so both failure strings carry a prefix before the
            // '|' character.
            ExtResult extResult = new ExtResult();
            try
            {
                //先获得文件夹目录
                // basePath is static and is rewritten on every call, so concurrent calls share it.
                // It is only read again to build targetDownPath.
                basePath = AppDomain.CurrentDomain.BaseDirectory;   //当前应用程序根目录
                string targetDownPath = Path.Combine(basePath, "DownExcel", DateTime.Now.ToString("yyyy-MM"));    //目标存储路径
                if (!Directory.Exists(targetDownPath))
                {
                    Directory.CreateDirectory(targetDownPath);
                }

                Workbook mainWorkBook = new Workbook(filePath);
                Workbook secondWorkBook = new Workbook(secondFilePath);

                // Combine adds the second workbook's sheets to mainWorkBook in memory. Only
                // newFilePath is written, by the Save below.
                mainWorkBook.Combine(secondWorkBook);
  
                if (string.IsNullOrEmpty(newFilePath))
                {
                    // The default output sits beside the first file with a New_ prefix. For
                    // example, x.xlsx in folder a gives a/New_x.xlsx.
                    newFilePath = Path.Combine(Path.GetDirectoryName(filePath), "New_" + Path.GetFileName(filePath));
                }

                mainWorkBook.Save(newFilePath);

                // Success is judged only by the file being on disk after Save.
                if (File.Exists(newFilePath))
                {
                    extResult.resBool = true;
                    extResult.resStr = newFilePath;
                }
                else
                {
                    extResult.resStr = "-1|合并失败...";
                }
            }
            catch (System.Exception ex)
            {
                extResult.resStr = "false|Error," + ex.Message;
                Logger.Error(Application, "DataToExcel", ex);
            }
            return extResult;
        }

        /// <summary>
        /// 工作簿 - 合并
        /// </summary>
        /// <param name="FilePaths"></param>
        /// <returns></returns>
        public ExtResult BookCombine(List<string> FilePaths, string newFilePath = null)
        {
            // Follows the same resBool and resStr convention as the two-file overload.
            ExtResult extResult = new ExtResult();
            try
            {
                //先获得文件夹目录
                string targetPath = string.Empty;
                // This is a placeholder that the first list entry replaces. With an empty list
                // nothing replaces it, and targetPath stays empty.
                Workbook mainWorkBook = new Workbook();

                foreach (string filePath in FilePaths)
                {
                    // The first path becomes the base workbook and names the output. Each later
                    // path is combined onto it in list order, so the sheet order follows the list.
                    if (string.IsNullOrEmpty(targetPath))
                    {
                        targetPath = filePath;
                        mainWorkBook = new Workbook(targetPath);
                    }
                    else
                    {
                        Workbook tempWorkBook = new Workbook(filePath);
                        mainWorkBook.Combine(tempWorkBook);
                    }
                }

                // Unlike the two-file overload, newFilePath names a folder here, and the file name
                // is always New_ plus the first file's name. For example, a/x.xlsx and a/y.xlsx
                // with no folder give a/New_x.xlsx, while folder out gives out/New_x.xlsx.
                if (string.IsNullOrEmpty(newFilePath))
                {
                    newFilePath = Path.GetDirectoryName(targetPath);
                }

                newFilePath = Path.Combine(newFilePath, "New_" + Path.GetFileName(targetPath));

                mainWorkBook.Save(newFilePath);

                if (File.Exists(newFilePath))
                {
                    extResult.resBool = true;
                    extResult.resStr = newFilePath;
                }
                else
                {
                    extResult.resStr = "-1|合并失败...";
                }
            }
            catch (System.Exception ex)
            {
                extResult.resStr = "false|Error," + ex.Message;
                Logger.Error(Application, "DataToExcel", ex);
            }
            return extResult;
        }

        /// <summary>
        /// 工作簿 - 拆分
        /// </summary>
        public ModBookSplit BookSplit(string filePath, string targetFolderPath = null)
        {
            // resBool turns true once every sheet has been tried, even when some saves left no
            // file. The outcome for each sheet is therefore read from its extResults entry, kept
            // in sheet order.
            ModBookSplit extResult = new ModBookSplit();
            try
            {
                if (string.IsNullOrEmpty(targetFolderPath))
                {
                    // The default folder sits beside the source, named after it plus "_" and a
                    // Common.GetTimeStamp value. For example, a/Book.xlsx gives a folder a/Book_
                    // followed by that value.
                    targetFolderPath = Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath) + "_" + Common.GetTimeStamp());
                }

                // CombineFodlerPath is recorded only when this call creates the folder. The catch
                // block therefore never deletes a folder that existed before the call.
                if (!Directory.Exists(targetFolderPath))
                {
                    Directory.CreateDirectory(targetFolderPath);
                    extResult.CombineFodlerPath = targetFolderPath;
                }

                var mainWorkBook = new Workbook(filePath);
                var sheets = mainWorkBook.Worksheets;

                List<ExtResult> extResults = new List<ExtResult>();
                foreach (Worksheet sheet in sheets)
                {
                    ExtResult tempResult = new ExtResult();

                    // Each part keeps the source extension and adds the sheet name. For example,
                    // sheet Q1 of Book.xlsx gives Book_Q1.xlsx inside the folder, and two sheets
                    // whose names match here would share one path.
                    string newFilePath = Path.Combine(targetFolderPath, Path.GetFileNameWithoutExtension(filePath) + "_" + sheet.Name + Path.GetExtension(filePath));
                    // 新建一个工作簿
                    Workbook targetBook = new Workbook();
                    // 获取工作簿的 工作表
                    // A new Workbook starts with one sheet. Copying into it replaces that sheet's
                    // content, so each output file holds exactly one sheet.
                    Worksheet tempSheet = targetBook.Worksheets[0];
                    tempSheet.Copy(sheet);
                    // The source sheet's name is applied after Copy, so the part carries it and a
                    // failed save reports it.
                    tempSheet.Name = sheet.Name;
                    targetBook.Save(newFilePath);

                    if (File.Exists(newFilePath))
                    {
                        tempResult.resBool = true;
                        tempResult.resStr = newFilePath;
                    }
                    else
                    {
                        // A failed part reports the sheet name in place of a path, and its resBool
                        // stays false.
                        tempResult.resStr = tempSheet.Name;
                    }

                    extResults.Add(tempResult);
                }
                extResult.extResults = extResults;
                extResult.resBool = true;
            }
            catch (System.Exception ex)
            {
                extResult.resStr = "false|Error," + ex.Message;
                Logger.Error(Application, "DataToExcel", ex);
                // Cleanup removes the folder together with any parts already written. resStr keeps
                // the error, and extResults stays null because it is only assigned after the loop.
                if (!string.IsNullOrEmpty(extResult.CombineFodlerPath) && Directory.Exists(extResult.CombineFodlerPath))
                {
                    Directory.Delete(extResult.CombineFodlerPath, true);
                }
                // This is logged even when nothing was deleted, and then the path shown is empty.
                Logger.Info(Application, "删除拆分临时文件夹，CombineFodlerPath：" + extResult.CombineFodlerPath);
            }
            return extResult;
        }
    }


    public class HttpResult
    {
        /// <summary>
        /// The field starts as an empty string, so Html reads as empty rather than null until
        /// something assigns it.
        /// </summary>
        private string _html = string.Empty;
        /// <summary>
        /// Http请求返回的Html
        /// </summary>
        public string Html
        {
            get { return _html; }
            set { _html = value; }
        }

        /// <summary>
        /// Http请求返回的StatusDescription
        /// </summary>
        public string StatusDescription { get; set; }

        /// <summary>
        /// Http请求返回的StatusCode
        /// </summary>
        public HttpStatusCode StatusCode { get; set; }

    }

    /// <summary>
    /// 返回结果处理对象
    /// </summary>
    public class ExtResult
    {
        /// <summary>
        /// resBool starts false, which marks failure until an operation sets it.
        /// </summary>
        public ExtResult()
        {
            this.resBool = false;
        }

        public bool resBool { get; set; }

        public string resStr { get; set; }

        public string _timestamp { get; set; }
    }

    /// <summary>
    /// Holds three roll entries side by side as numbered groups of save period, entry number and
    /// name, plus one RollTimestamp.
    /// </summary>
    public class ModPrintRoll
    {
        /// <summary>
        /// 保存期限1
        /// </summary>
        public string SavePeriod1 { get; set; }

        /// <summary>
        /// 案卷条目号1
        /// </summary>
        public string RollNumber1 { get; set; }

        public string RollName1 { get; set; }

        /// <summary>
        /// 保存期限2
        /// </summary>
        public string SavePeriod2 { get; set; }

        /// <summary>
        /// 案卷条目号2
        /// </summary>
        public string RollNumber2 { get; set; }

        public string RollName2 { get; set; }

        /// <summary>
        /// 保存期限3
        /// </summary>
        public string SavePeriod3 { get; set; }

        /// <summary>
        /// 案卷条目号3
        /// </summary>
        public string RollNumber3 { get; set; }

        public string RollName3 { get; set; }


        public string RollTimestamp { get; set; }
    }


    public class WordOpt
    {
        /// <summary>
        /// Uses the same tag as ExcelOpt, so Word and Excel errors are logged under one application
        /// name.
        /// </summary>
        private static readonly string Application = "AspExcel";

        public WordOpt()
        {
        }

        /// <summary>
        /// Word分割 - 按页拆分
        /// </summary>
        /// <returns></returns>
        public ModWordSplit WordSplit(string filePath, string targetFolderPath = null)
        {
            // Writes one file per top-level child of the Document under targetFolderPath. Folder
            // defaulting, the per-part results and the cleanup on failure work as in BookSplit.
            ModWordSplit extResult = new ModWordSplit();
            try
            {
                if (string.IsNullOrEmpty(targetFolderPath))
                {
                    targetFolderPath = Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath) + "_" + Common.GetTimeStamp());
                }

                if (!Directory.Exists(targetFolderPath))
                {
                    Directory.CreateDirectory(targetFolderPath);
                    extResult.CombineFodlerPath = targetFolderPath;
                }

                var WordsDoc = new Aspose.Words.Document(filePath);
                // A Document's direct children are its sections, so each pass of the loop handles
                // one section, not one printed page.
                var nodes = WordsDoc.ChildNodes;


                List<ExtResult> extResults = new List<ExtResult>();
                foreach (Aspose.Words.Node node in nodes)
                {
                    ExtResult tempResult = new ExtResult();

                    // Each part name is the source name plus a fresh Common.GetTimeStamp value, so
                    // separate part files depend on that value differing from one pass to the
                    // next.
                    string newFilePath = Path.Combine(targetFolderPath, Path.GetFileNameWithoutExtension(filePath) + "_" + Common.GetTimeStamp() + Path.GetExtension(filePath));
                    Aspose.Words.Document targetBook = new Aspose.Words.Document();
                    // The deep import copies the section and all its content into targetBook's
                    // context. The copy stays detached until AppendChild.
                    Aspose.Words.Node importedNode = targetBook.ImportNode(node, true);
                    // A new Document already holds one empty section. It is removed after the
                    // import, so the file holds only the imported section.
                    targetBook.AppendChild(importedNode);
                    targetBook.RemoveChild(targetBook.FirstChild);
                    targetBook.Save(newFilePath);

                    // Unlike BookSplit, a missing file leaves resStr null, so the entry shows only
                    // resBool false.
                    if (File.Exists(newFilePath))
                    {
                        tempResult.resBool = true;
                        tempResult.resStr = newFilePath;
                    }

                    extResults.Add(tempResult);
                }
                extResult.extResults = extResults;
                extResult.resBool = true;
            }
            catch (System.Exception ex)
            {
                // Parts written so far are removed with the folder, but only when this call
                // created that folder.
                extResult.resStr = "false|Error," + ex.Message;
                Logger.Error(Application, "DataToExcel", ex);
                if (!string.IsNullOrEmpty(extResult.CombineFodlerPath) && Directory.Exists(extResult.CombineFodlerPath))
                {
                    Directory.Delete(extResult.CombineFodlerPath, true);
                }
                Logger.Info(Application, "删除拆分临时文件夹，CombineFodlerPath：" + extResult.CombineFodlerPath);
            }
            return extResult;
        }

        /// <summary>
        /// 将srcDoc的内容连接至dstDoc的末尾
        /// </summary>
        /// <param name="dstDoc"></param>
        /// <param name="srcDoc"></param>
        /// <param name="mode"></param>
        public void AppendDocument(Aspose.Words.Document dstDoc, Aspose.Words.Document srcDoc, Aspose.Words.ImportFormatMode mode)
        {
            // Deep-imports each source section in order and places it after dstDoc's last section.
            // mode decides which definition wins when a style name exists in both documents.
            foreach (Aspose.Words.Section section in srcDoc)
            {
                Aspose.Words.Node node = dstDoc.ImportNode(section, true, mode);
                dstDoc.AppendChild(node);
            }
        }


        /// <summary>
        /// word分割 - 按章拆分(缺少报错)
        /// info: https://forum.aspose.com/t/split-word-page-into-multiple-word-pages-using-c/237211
        /// </summary>
        /// <returns></returns>
        public ModWordSplit WordSplitBySection(string filePath, string targetFolderPath = null)
        {
            // The body matches WordSplit line for line, giving one file per top-level section. The
            // split at Heading 1 paragraphs is done by BreakDocument.
            ModWordSplit extResult = new ModWordSplit();
            try
            {
                if (string.IsNullOrEmpty(targetFolderPath))
                {
                    targetFolderPath = Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath) + "_" + Common.GetTimeStamp());
                }

                if (!Directory.Exists(targetFolderPath))
                {
                    Directory.CreateDirectory(targetFolderPath);
                    extResult.CombineFodlerPath = targetFolderPath;
                }

                var WordsDoc = new Aspose.Words.Document(filePath);
                var nodes = WordsDoc.ChildNodes;


                List<ExtResult> extResults = new List<ExtResult>();
                foreach (Aspose.Words.Node node in nodes)
                {
                    ExtResult tempResult = new ExtResult();

                    string newFilePath = Path.Combine(targetFolderPath, Path.GetFileNameWithoutExtension(filePath) + "_" + Common.GetTimeStamp() + Path.GetExtension(filePath));
                    Aspose.Words.Document targetBook = new Aspose.Words.Document();
                    Aspose.Words.Node importedNode = targetBook.ImportNode(node, true);


                    targetBook.AppendChild(importedNode);
                    targetBook.RemoveChild(targetBook.FirstChild);

                    targetBook.Save(newFilePath);

                    if (File.Exists(newFilePath))
                    {
                        tempResult.resBool = true;
                        tempResult.resStr = newFilePath;
                    }

                    extResults.Add(tempResult);
                }
                extResult.extResults = extResults;
                extResult.resBool = true;
            }
            catch (System.Exception ex)
            {
                extResult.resStr = "false|Error," + ex.Message;
                Logger.Error(Application, "DataToExcel", ex);
                if (!string.IsNullOrEmpty(extResult.CombineFodlerPath) && Directory.Exists(extResult.CombineFodlerPath))
                {
                    Directory.Delete(extResult.CombineFodlerPath, true);
                }
                Logger.Info(Application, "删除拆分临时文件夹，CombineFodlerPath：" + extResult.CombineFodlerPath);
            }
            return extResult;
        }

        /// <summary>
        /// Word分割 - 按页号拆分（缺少报错）
        /// info: https://forum.aspose.com/t/how-do-i-divide-a-word-document-by-page-ranges/180588/2
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="indexNum"></param>
        /// <param name="endNum"></param>
        /// <param name="targetFolderPath"></param>
        /// <returns></returns>
        public ModWordSplit WordSplitByNum(string filePath, int indexNum, int endNum, string targetFolderPath = null)
        {
            // The body matches WordSplit, giving one file for each section of the whole document.
            ModWordSplit extResult = new ModWordSplit();
            try
            {
                if (string.IsNullOrEmpty(targetFolderPath))
                {
                    targetFolderPath = Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath) + "_" + Common.GetTimeStamp());
                }

                if (!Directory.Exists(targetFolderPath))
                {
                    Directory.CreateDirectory(targetFolderPath);
                    extResult.CombineFodlerPath = targetFolderPath;
                }

                var WordsDoc = new Aspose.Words.Document(filePath);

                var nodes = WordsDoc.ChildNodes;



                List<ExtResult> extResults = new List<ExtResult>();
                foreach (Aspose.Words.Node node in nodes)
                {
                    ExtResult tempResult = new ExtResult();

                    string newFilePath = Path.Combine(targetFolderPath, Path.GetFileNameWithoutExtension(filePath) + "_" + Common.GetTimeStamp() + Path.GetExtension(filePath));
                    Aspose.Words.Document targetBook = new Aspose.Words.Document();
                    Aspose.Words.Node importedNode = targetBook.ImportNode(node, true);
                    targetBook.AppendChild(importedNode);
                    targetBook.RemoveChild(targetBook.FirstChild);
                    targetBook.Save(newFilePath);

                    if (File.Exists(newFilePath))
                    {
                        tempResult.resBool = true;
                        tempResult.resStr = newFilePath;
                    }

                    extResults.Add(tempResult);
                }
                extResult.extResults = extResults;
                extResult.resBool = true;
            }
            catch (System.Exception ex)
            {
                extResult.resStr = "false|Error," + ex.Message;
                Logger.Error(Application, "DataToExcel", ex);
                if (!string.IsNullOrEmpty(extResult.CombineFodlerPath) && Directory.Exists(extResult.CombineFodlerPath))
                {
                    Directory.Delete(extResult.CombineFodlerPath, true);
                }
                Logger.Info(Application, "删除拆分临时文件夹，CombineFodlerPath：" + extResult.CombineFodlerPath);
            }
            return extResult;
        }


        /// <summary>
        /// Word分割 - 按章拆分
        /// info: https://forum.aspose.com/t/split-word-page-into-multiple-word-pages-using-c/237211
        /// </summary>
        /// <param name="path"></param>
        /// <param name="directoryName"></param>
        /// <param name="nameWithoutExtension"></param>
        /// <returns></returns>
        public List<string> BreakDocument(string path, string directoryName, string nameWithoutExtension)
        {
            List<string> resultFiles = new List<string>();
            try
            {
                // The same file is loaded twice. originalDocument is read, while newDocument keeps
                // the source's styles once its sections are removed, so UseDestinationStyles finds
                // matching styles.
                var originalDocument = new Aspose.Words.Document(path);
                var newDocument = new Aspose.Words.Document(path);
                newDocument.RemoveAllChildren();
                var importer = new Aspose.Words.NodeImporter(originalDocument, newDocument, Aspose.Words.ImportFormatMode.UseDestinationStyles);
                // Counts the Heading 1 paragraphs seen so far. It stays 0 until the first one, so
                // content before that heading joins the first part.
                var heading1Index = 0;
                Aspose.Words.Paragraph currentHeading1Paragraph = null;
                // A target section is started for every source section, so one part can span
                // several sections, and each keeps its own headers and footers.
                foreach (Aspose.Words.Section section in originalDocument.Sections)
                {
                    if (section.Body == null)
                    {
                        continue;
                    }
                    // 在这里为每个Section创建一个新的目标Section
                    // 以确保Section之间的页眉、页脚不会重复
                    var currentSection = PrepareCurrentSection(newDocument, section, importer);

                    foreach (Aspose.Words.Node node in section.Body.ChildNodes)
                    {
                        // 找到一级标题
                        var paragraph = node as Aspose.Words.Paragraph;
                        if (paragraph != null && paragraph.ParagraphFormat.StyleIdentifier == Aspose.Words.StyleIdentifier.Heading1)
                        {
                            // Trace with headings A and B: the preamble and A go into part 1,
                            // saved as name(1A).docx when B is met, and B with the rest goes into
                            // the last part, name(2B).docx. With no Heading 1 at all, one file
                            // name(0).docx holds everything.
                            if (heading1Index != 0)
                            {
                                // Before the new heading is imported, the content gathered so far
                                // is saved. SaveDocument then empties newDocument, so a fresh
                                // section is needed for what follows. A section prepared for
                                // this heading but still empty is dropped, so the part does not
                                // end in a blank section.
                                if (currentSection.Body.FirstChild == null)
                                {
                                    newDocument.RemoveChild(currentSection);
                                }
                                SaveDocument(currentHeading1Paragraph, directoryName, nameWithoutExtension, heading1Index, newDocument, resultFiles);
                                // 保存新文档后，重新创建一个Section
                                currentSection = PrepareCurrentSection(newDocument, section, importer);
                            }

                            currentHeading1Paragraph = paragraph;
                            heading1Index++;
                        }

                        // Every body node, the heading included, is imported after any save, so a
                        // heading opens the part that is named after it.
                        var current = importer.ImportNode(node, true);
                        currentSection.Body.AppendChild(current);
                    }
                }
                // 保存最后一份
                SaveDocument(currentHeading1Paragraph, directoryName, nameWithoutExtension, heading1Index, newDocument, resultFiles);
                // Holds one path per part, in document order.
                return resultFiles;
            }
            catch (System.Exception ex)
            {
                Logger.Error(Application, "拆分文档失败:", ex);
                // On error, the files already written are left on disk and null is returned, so
                // the caller can tell a failure from a full result.
                return null;
            }
        }


        private static void SaveDocument(Aspose.Words.Paragraph paragraph, string directoryName, string nameWithoutExtension, int heading1Index,
            Aspose.Words.Document newDocument, List<string> list)
        {
            // A null paragraph, which occurs when no Heading 1 was found, gives an empty heading
            // name.
            string headingName = paragraph != null ? paragraph.GetText() : string.Empty;

            // 替换Windows文件名中的非法字符
            headingName = Path.GetInvalidFileNameChars().Aggregate(headingName, (current, invalidFileNameChar)
                => current.Replace(invalidFileNameChar, ' ')).Trim();

            // The platform's separator is used, as in MergeDocument. For example, index 2 and
            // heading "Intro" give "dir/name(2Intro).docx".
            var word = $"{directoryName}{Path.DirectorySeparatorChar}{nameWithoutExtension}({heading1Index}{headingName})" + ".docx";
            // Each part is written as .docx whatever the source format, because the name ends in
            // that extension.
            newDocument.Save(word);
            list.Add(word);

            // 释放所有节点不会释放由节点创建的样式、字段等
            newDocument.RemoveAllChildren();
        }


        private static Aspose.Words.Section PrepareCurrentSection(Aspose.Words.CompositeNode newDocument, Aspose.Words.Section section, Aspose.Words.NodeImporter importer)
        {
            // The shallow import copies the section node without its children. The body is added
            // empty for the caller to fill, and headers and footers are deep-imported so every
            // part repeats them.
            var currentSection = (Aspose.Words.Section)importer.ImportNode(section, false);

            // 不要使用Section.ImportNode方法，该方法会重复创建当前Section的页眉、页脚
            // 使用NodeImporter.ImportNode方法才能正常导入header和footer
            var body = (Aspose.Words.Body)importer.ImportNode(section.Body, false);
            currentSection.AppendChild(body);

            foreach (Aspose.Words.HeaderFooter headerFooter in section.HeadersFooters)
            {
                var currentHeaderFooter = (Aspose.Words.HeaderFooter)importer.ImportNode(headerFooter, true);
                currentSection.HeadersFooters.Add(currentHeaderFooter);
            }
            // The new section is attached here, so the caller only appends body nodes to the
            // section that is returned.
            newDocument.AppendChild(currentSection);

            return currentSection;
        }

        /// <summary>
        /// 文档合并
        /// </summary>
        /// <param name="paths"></param>
        /// <param name="newFileName"></param>
        public static string MergeDocument(List<string> paths, string newFileName)
        {

            // The merged file goes into the first path's folder. An empty list throws at paths[0],
            // since nothing in this method catches.
            string directory = Path.GetDirectoryName(paths[0]);
            // newFileName is used as given. For example, out.docx with a first path of a/x.docx
            // gives a/out.docx, and the content is saved as Docx whatever extension the name
            // carries.
            var saveFileName = $"{directory}{Path.DirectorySeparatorChar}{newFileName}";
            var doc = new Aspose.Words.Document(paths[0]);

            if (paths.Count > 1)
            {
                // Later files are appended in list order after the first file's sections.
                for (int i = 1; i < paths.Count; i++)
                {
                    var srcDoc = new Aspose.Words.Document(paths[i]);
                    AppendDoc(doc, srcDoc);
                }
            }
            doc.Save(saveFileName, Aspose.Words.SaveFormat.Docx);
            return saveFileName;


        }

        /// <summary>
        /// 将srcDoc的内容连接至dstDoc的末尾
        /// </summary>
        /// <param name="dstDoc"></param>
        /// <param name="srcDoc"></param>
        private static void AppendDoc(Aspose.Words.Document dstDoc, Aspose.Words.Document srcDoc)
        {
            foreach (Aspose.Words.Section section in srcDoc)
            {
                // UseDestinationStyles keeps dstDoc's definition when a style name exists in both
                // documents, so the first file's styles win across the merge.
                Aspose.Words.Node node = dstDoc.ImportNode(section, true, Aspose.Words.ImportFormatMode.UseDestinationStyles);
                dstDoc.AppendChild(node);
            }
        }
    }
}
