using System;
using System.IO;
using System.Text;
using AlienXtalk;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Builds .axt records as ../shared/axt-format.md lays them out. Every curve k (0-based, in
    /// stream order) holds -(k + 1) dB at each point; every result block holds -40.5 dB, limit
    /// -35 dB, frequency index 200, worst -41 dB and pass mask 4.
    /// </summary>
    internal static class AxtData
    {
        public const uint A = 262144, B = 524288, C = 1048576;
        // 1992-02-29 12:34:56, in seconds since 1990-01-01.
        public const uint TestTime = 789 * 86400 + 45296;

        public static byte[] Build(uint type, short pass = 1, short rev = 1, ushort points = 3, short disturbers = 2)
        {
            MemoryStream s = new MemoryStream();
            U32(s, 1); Text(s, "", 16); Text(s, "ID", 32); U16(s, 0); U32(s, TestTime);
            Text(s, "FW 2.1", 32); Text(s, "FW 2.1", 32);
            U32(s, 1234); U32(s, 1280); Zero(s, 24);
            U32(s, 5678); U32(s, 1280); Zero(s, 24);
            Zero(s, 4);
            Zero(s, 4); Text(s, "", 32); Text(s, "", 32); Text(s, "Operator", 32); Text(s, "Company", 32); Text(s, "Contractor", 32);
            Zero(s, 308); Text(s, "xxTIA Cat 6A", 32); Zero(s, 42);
            U16(s, 0); U16(s, (ushort)pass); Zero(s, 100);

            U16(s, (ushort)rev); Text(s, "Victim 1", 64); Text(s, "Job 1", 32); U16(s, 0);
            U16(s, (ushort)disturbers); U16(s, 5000); U16(s, points); U32(s, type);
            for (int block = 0; block < 4; block++)
            {
                for (int i = 0; i < 4; i++) U16(s, unchecked((ushort)-405));
                for (int i = 0; i < 4; i++) U16(s, unchecked((ushort)-350));
                for (int i = 0; i < 4; i++) U16(s, 200);
                for (int i = 0; i < 4; i++) U16(s, unchecked((ushort)-410));
                U16(s, 4);
            }
            for (int block = 0; block < 4; block++)
            {
                U16(s, unchecked((ushort)-405)); U16(s, unchecked((ushort)-350)); U16(s, 200); U16(s, unchecked((ushort)-410)); U16(s, 4);
            }
            Zero(s, 10);

            int curves = type == A ? 11 : type == B ? 18 : 28;
            for (int k = 0; k < curves; k++)
                for (int i = 0; i < points; i++)
                    U16(s, unchecked((ushort)(-10 * (k + 1))));

            int rawBlocks = type == A ? 1 : type == B ? 2 : 4;
            for (int n = 0; n < disturbers; n++)
            {
                Text(s, "Disturber " + (n + 1), 64); Text(s, "Job 1", 32); U16(s, 0);
                Zero(s, (4 + 16 * rawBlocks) * points * 2);
            }
            return s.ToArray();
        }

        /// <summary>
        /// A folder holding the given files and a project Site saved there by AxtProject, with
        /// company "Company" and contractor "Contractor"; returns the project file's path.
        /// </summary>
        public static string Project(params string[] files)
        {
            AxtProject project = new AxtProject();
            project.ProjectName = "Site";
            project.ProjectLocation = Folder(files);
            project.CompanyName = "Company";
            project.ContractorName = "Contractor";
            Assert.False(project.SaveProject());
            return Path.Combine(project.ProjectLocation, "Site.axtP");
        }

        /// <summary>
        /// A new folder with the given files: a pass .axt file for "x.axt", a fail one for
        /// "fail-x.axt", and one line of text for any other name.
        /// </summary>
        public static string Folder(params string[] files)
        {
            string folder = Path.Combine(Path.GetTempPath(), "axt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string file in files)
            {
                if (file.EndsWith(".axt"))
                    File.WriteAllBytes(Path.Combine(folder, file), Build(B, (short)(file.StartsWith("fail") ? 0 : 1)));
                else
                    File.WriteAllText(Path.Combine(folder, file), "text");
            }
            return folder;
        }

        private static void U16(Stream s, ushort v) { s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
        private static void U32(Stream s, uint v) { U16(s, (ushort)(v >> 16)); U16(s, (ushort)v); }
        private static void Zero(Stream s, int n) { s.Write(new byte[n], 0, n); }
        private static void Text(Stream s, string t, int n)
        {
            byte[] b = new byte[n];
            Encoding.ASCII.GetBytes(t, 0, t.Length, b, 0);
            s.Write(b, 0, n);
        }
    }
}
