/*
 * Manages a project kept in one directory: a text file with extension .axtP that holds name,
 * location, company and contractor on four lines, plus every .axt data file beside it. OpenProject
 * reads that file and then calls makeFileList, which builds one CAxtFile entry per .axt file. An
 * entry loads its bytes only when readAXTFile is called, and they are parsed by AxTalkData, which
 * must report revision 1. Most errors are shown in a message box and turned into a status value
 * instead of being thrown, and each method uses its own meaning for that value.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace AlienXtalk
{
    public class AxtProject
    {
        private const int MAX_STRING_LEN = 32;
        /// <summary>
        /// Null before a project is opened and after CloseProject; makeFileList replaces it only
        /// when the directory exists.
        /// </summary>
        private CAxtFile[] axtFileList;
        /// <summary>
        /// Set only by OpenProject from makeFileList's count; CloseProject leaves it unchanged.
        /// </summary>
        private int nAXTFiles;

        private string projectName;
        private string projectLocation;
        private string companyName;
        private string contractorName;


        #region " Interface "
        public CAxtFile[] AxtFileList
        {
            get { return axtFileList; }
        }

        public int NAXTFiles
        {
            get { return nAXTFiles; }
        }

        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }

        public string ProjectLocation
        {
            get { return projectLocation; }
            set { projectLocation = value; }
        }

        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value; }
        }

        public string ContractorName
        {
            get { return contractorName; }
            set { contractorName = value; }
        }
        #endregion

        /// <summary>
        /// Returns true when any file's extension is exactly ".axtP" (case-sensitive), and also
        /// after any reported error. A missing directory gives false with no message. A null or
        /// empty location makes DirectoryInfo throw ArgumentException, which shows the "Undefined"
        /// message.
        /// </summary>
        public bool PrjExists(string newLocation)
        {
            bool result = false;
            try
            {
                DirectoryInfo dir = new DirectoryInfo(newLocation);
                if (dir.Exists)
                {
                    FileInfo[] finfo = dir.GetFiles();
                    foreach (FileInfo fi in finfo)
                    {
                        if (fi.Extension.CompareTo(".axtP") == 0)
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            catch(DirectoryNotFoundException)
            {
                MessageBox.Show("Directory Not Found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = true;
            }
            catch(IOException)
            {
                MessageBox.Show("IO Error.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = true;
            }
            catch(ArgumentException)
            {
                MessageBox.Show("Project Location is Undefined.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns false on success and true on any exception. Any existing file is deleted first,
        /// then the four fields are written in the order OpenProject reads them back.
        /// </summary>
        public bool SaveProject()
        {
            bool result = false;
            // For example, location "C:\jobs" and name "A" give "C:\jobs\A.axtP".
            string strPath = projectLocation + "\\" + projectName + ".axtP";
            try
            {
                if (File.Exists(strPath))
                    File.Delete(strPath);
                using (StreamWriter sw = File.CreateText(strPath))
                {
                    sw.WriteLine(projectName);
                    sw.WriteLine(projectLocation);
                    sw.WriteLine(companyName);
                    sw.WriteLine(contractorName);
                }
            }
            catch (Exception)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Unlike SaveProject, this returns true on success, and false when the file is missing or
        /// anything throws.
        /// </summary>
        public bool OpenProject(string path)
        {
            bool result = true;
            try
            {
                if (File.Exists(path))
                {
                    using (StreamReader sr = File.OpenText(path))
                    {
                        projectName = sr.ReadLine();
                        projectLocation = sr.ReadLine();
                        companyName = sr.ReadLine();
                        contractorName = sr.ReadLine();                       
                        sr.Close();

                        // extract project name and location from the full path
                        int cnt = path.LastIndexOfAny(new char[] { '\\', '/' });
                        // The name and location read from the file are replaced with ones taken
                        // from the path. For example, "C:\jobs\A.axtP" gives location "C:\jobs"
                        // and name "A.axtP", which is cut at its last dot to "A". A path with no
                        // separator, or a file name with no dot, gives an index of -1; Substring
                        // then throws, and the method returns false.
                        projectLocation = path.Substring(0, cnt);
                        projectName = path.Substring(cnt + 1);
                        cnt = projectName.LastIndexOf('.');
                        projectName = projectName.Substring(0, cnt);
                    }
                    // Runs after the path split, so the scan covers the directory of the file that
                    // was actually opened.
                    nAXTFiles = makeFileList();
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Strings become empty rather than null, so a later PrjExists or makeFileList on this
        /// location fails with ArgumentException.
        /// </summary>
        public void CloseProject()
        {
            projectName = "";
            projectLocation = "";
            companyName = "";
            contractorName = "";
            axtFileList = null;
        }

        /// <summary>
        /// GetUpperBound(0) + 1 is the array length, so zero files gives an empty array. A null
        /// list, before open or after close, throws NullReferenceException.
        /// </summary>
        public string[] getVictimList()
        {
            string[] victimList = new string[axtFileList.GetUpperBound(0) + 1];
            for (int i = 0; i <= axtFileList.GetUpperBound(0); i++)
            {
                victimList[i] = axtFileList[i].FileName;
            }
            return victimList;
        }

        #region " Methods "

        /// <summary>
        /// Uses two passes over the same GetFiles result: the first counts files, the second fills
        /// an array of exactly that size. The exact ".axt" match leaves out ".AXT" and the ".axtP"
        /// project file.
        /// </summary>
        public int makeFileList()
        {
            int numberOfFiles = 0;
            try
            {
                DirectoryInfo dir = new DirectoryInfo(projectLocation);
                if (dir.Exists)
                {
                    FileInfo[] finfo = dir.GetFiles();
                    foreach (FileInfo fi in finfo)
                    {
                        if (fi.Extension.CompareTo(".axt") == 0)
                        {
                            numberOfFiles++;
                        }
                    }

                    axtFileList = new CAxtFile[numberOfFiles];
                    {
                        int fileListIndex = 0;
                        foreach (FileInfo fi in finfo)
                        {
                            // The index check keeps the fill inside the array sized by the first
                            // pass.
                            if (fi.Extension.CompareTo(".axt") == 0 && fileListIndex < numberOfFiles)
                            {
                                axtFileList[fileListIndex] = new CAxtFile();
                                // Every entry records the current project name as its job.
                                axtFileList[fileListIndex].jobName = projectName;
                                axtFileList[fileListIndex].fileName = fi.Name;
                                axtFileList[fileListIndex].fullName = fi.FullName;
                                axtFileList[fileListIndex].fileLength = fi.Length;
                                fileListIndex++;
                            }
                        }
                    }
                }
            }
            catch (DirectoryNotFoundException)
            {
                MessageBox.Show("Directory Not Found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (IOException)
            {
                MessageBox.Show("IO Error.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (ArgumentException)
            {
                MessageBox.Show("Project Location is Undefined.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return numberOfFiles;
        }

        /// <summary>
        /// The index must lie within axtFileList. Each call re-reads and re-parses the file, and
        /// returns null when either step fails.
        /// </summary>
        public AxTalkData readAXTFile(int index)
        {
            if (axtFileList[index].readAXTFile() == 0)
                return axtFileList[index].AXTData;
            else
                return null;
        }

        #endregion
    }

    /// <summary>
    /// One .axt file found by makeFileList, which sets the public fields. Its contents are filled
    /// in only by readAXTFile.
    /// </summary>
    public class CAxtFile
    {
        public string jobName;
        public string fileName;
        public string fullName;
        public Int64 fileLength;
        public byte[] fileData;
        private AxTalkData axtData;

        #region " Interface "
        public string FileName
        {
            get { return fileName; }
        }

        public AxTalkData AXTData
        {
            get { return axtData; }
        }
        #endregion

        #region " Methods "

        /// <summary>
        /// Returns 0 only when both the read and the parse succeed, otherwise -1. Only IOException
        /// is caught here, which includes a file that is not found; other exceptions, such as
        /// access denial, reach the caller.
        /// </summary>
        public int readAXTFile()
        {
            int result = -1;
            try
            {
                using (FileStream fs = new FileStream(fullName, FileMode.Open, FileAccess.Read))
                using (BinaryReader br = new BinaryReader(fs))
                {
                    Int64 nSize = fs.Length;
                    // The whole file is held in memory, with the array sized from the stream
                    // length.
                    fileData = new byte[nSize];
                    for (Int64 i = 0; i < nSize; i++)
                    {
                        fileData[i] = br.ReadByte();
                    }

                    if (parseAXTFile() == 0)
                    {
                        result = 0;
                    }
                }
            }
            catch (IOException)
            {
                MessageBox.Show("Error reading AXT file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = -1;
            }
            return result;
        }

        /// <summary>
        /// Builds a new AxTalkData on every call. An EndOfStreamException raised while parsing is
        /// caught here rather than in readAXTFile's IOException handler. Other exceptions pass up.
        /// </summary>
        private int parseAXTFile()
        {
            try
            {
                axtData = new AxTalkData();
                axtData.parse(fileData);

                // On a revision mismatch, axtData still holds the parsed object, so AXTData
                // exposes it even though this returns -1.
                if (axtData.getAXTRevNo() != 0x1)
                {
                    MessageBox.Show("Error parsing AXT data. Wrong version no.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -1;
                }
            }
            catch (EndOfStreamException)
            {
                MessageBox.Show("End of Stream Exception.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
            return 0;
        }

        #endregion
    }
}
