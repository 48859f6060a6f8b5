/*
 * Checks that AxtData records decode through CAxtFile and AxTalkData for each test type, that a
 * bad revision leaves the data invalid, and that only the first fifteen disturbers are read. Also
 * checks how Utilities turns day counts into dates and frequency indexes into MHz, and that
 * AxtProject.makeFileList picks only .axt files from the project folder.
 */
using System;
using System.IO;
using System.Linq;
using AlienXtalk;
using Xunit;

namespace Program.Tests
{
    public class AxtFileTests
    {
        private static AxTalkData Parse(byte[] bytes)
        {
            AxTalkData data = new AxTalkData();
            data.parse(bytes);
            return data;
        }

        [Theory]
        [InlineData(AxtData.A)]
        [InlineData(AxtData.B)]
        [InlineData(AxtData.C)]
        public void ReadAxtFileDecodesEachTestType(uint type)
        {
            // Folder with no names gives an empty temporary folder to write into.
            string path = Path.Combine(AxtData.Folder(), "v.axt");
            File.WriteAllBytes(path, AxtData.Build(type, points: 4));
            CAxtFile file = new CAxtFile { fullName = path };

            Ui.Answer();
            try
            {
                // The test expects 0 from readAXTFile on a well-formed file.
                Assert.Equal(0, file.readAXTFile());
            }
            finally
            {
                Ui.StopAnswers();
            }
            AxTalkData data = file.AXTData;
            Assert.True(data.getvalidAxtdata());
            Assert.Equal(type, data.getTestType());
            Assert.Equal(1, data.getTestPass());
            Assert.Equal("Victim 1", data.getVictimTestName());
            Assert.Equal("Job 1", data.getVictimJobName());
            // The record holds "xxTIA Cat 6A"; the first two characters are expected to be
            // dropped.
            Assert.Equal("TIA Cat 6A", data.getTestStandard());
            Assert.Equal("LANTEK 6A [1234/5678]", data.getTestInstrumentStr());
            Assert.Equal("FW 2.1", data.getFirmwareVersion());
            Assert.Equal("Company", data.getCompanyName());
            Assert.Equal(5000, data.getStopFreq());
            // With four points, the frequencies run from index 0 at 0.15 MHz steps: 1, 1.15, 1.3,
            // 1.45.
            Assert.Equal(new[] { 1f, 1.15f, 1.3f, 1.45f }, data.getgraphDataFreq());
            // Every result block holds -405, read as tenths: -40.5 dB.
            Assert.Equal(-40.5f, data.getPSAACRF_FE().getndB(3));
            // Frequency index 200 is expected to read as 31 MHz, the first point of the second
            // band.
            Assert.Equal(31f, data.getAVG_PSANEXT_NE().NFreq);
            // Pass mask 4 has only bit 2 set, so index 2 gives 4 and index 1 gives 0.
            Assert.Equal(4, data.getPSANEXT_NE().getnPass(2));
            Assert.Equal(0, data.getPSANEXT_NE().getnPass(1));
            Assert.Equal(new[] { "Disturber 1", "Disturber 2" }, data.getDisturbers());
        }

        [Fact]
        public void EachTestTypeCarriesItsOwnSections()
        {
            // Curve k of the stream holds -(k + 1) dB.
            AxTalkData a = Parse(AxtData.Build(AxtData.A));
            // With curve k holding -(k + 1) dB, these expect curves 0, 3, 4, 5 and 6 of the eleven
            // that type A writes.
            Assert.Equal(new[] { -1f, -4f, -5f, -6f, -7f }, new[] { a.getgraphDataANEXT_NE_12()[0], a.getgraphDataANEXT_NE_78()[0],
                a.getAVGgraphDataANEXT_NE()[0], a.getlimitANEXTArray()[0], a.getAVGlimitANEXTArray()[0] });
            Assert.Null(a.getAVGgraphDataAACRF_NE());
            Assert.Null(a.getlimitAACRFArray());
            Assert.Null(a.getAVGgraphDataANEXT_FE());
            Assert.Null(a.getgraphDataAACRF_NE_12());
            Assert.Null(a.getgraphDataANEXT_FE_12());

            AxTalkData b = Parse(AxtData.Build(AxtData.B));
            Assert.Equal(new[] { -5f, -9f, -10f, -11f, -13f, -14f }, new[] { b.getgraphDataAACRF_NE_12()[0], b.getAVGgraphDataANEXT_NE()[0],
                b.getAVGgraphDataAACRF_NE()[0], b.getlimitANEXTArray()[0], b.getlimitAACRFArray()[0], b.getAVGlimitAACRFArray()[0] });
            Assert.Null(b.getAVGgraphDataANEXT_FE());
            Assert.Null(b.getAVGgraphDataAACRF_FE());
            Assert.Null(b.getgraphDataAACRF_FE_78());

            AxTalkData c = Parse(AxtData.Build(AxtData.C));
            Assert.Equal(new[] { -9f, -13f, -16f, -19f, -20f, -21f, -24f }, new[] { c.getgraphDataAACRF_FE_12()[0], c.getgraphDataANEXT_FE_12()[0],
                c.getgraphDataANEXT_FE_78()[0], c.getAVGgraphDataAACRF_FE()[0], c.getAVGgraphDataANEXT_FE()[0], c.getlimitANEXTArray()[0],
                c.getAVGlimitAACRFArray()[0] });
        }

        [Fact]
        public void OnlyTheFirstFifteenDisturbersAreRead()
        {
            // Seventeen disturber blocks are written, but only the first fifteen names come back.
            AxTalkData data = Parse(AxtData.Build(AxtData.C, disturbers: 17));
            Assert.True(data.getvalidAxtdata());
            Assert.Equal(Enumerable.Range(1, 15).Select(n => "Disturber " + n), data.getDisturbers());
        }

        [Fact]
        public void ARevisionOtherThanOneLeavesTheDataInvalid()
        {
            AxTalkData data = Parse(AxtData.Build(AxtData.A, rev: 2));
            Assert.False(data.getvalidAxtdata());
            Assert.Null(data.getgraphDataFreq());
            Assert.Null(data.getgraphDataANEXT_NE_12());
            // An invalid record leaves the disturber list empty, not null.
            Assert.Empty(data.getDisturbers());
        }

        [Fact]
        public void TestTimesCountLeapDays()
        {
            Func<uint, DateTime> day = days => Utilities.formatdateTimeStruct(days * 86400);
            Assert.Equal(new DateTime(1992, 2, 29, 12, 34, 56), Utilities.formatdateTimeStruct(AxtData.TestTime));
            // Days count from 1990-01-01: 730 days for 1990 and 1991, plus 31 for January and 29
            // for the leap February, reach 1992-03-01 at day 790.
            Assert.Equal(new DateTime(1992, 3, 1), day(790));
            Assert.Equal(new DateTime(1992, 12, 31), day(1095));
            Assert.Equal(new DateTime(1993, 1, 1), day(1096));
            // 1993 to 1995 add 1095 days to 1096, giving 1996-01-01 at 2191; 31 plus 28 more reach
            // 29 February at 2250.
            Assert.Equal(new DateTime(1996, 2, 29), day(2250));
        }

        [Fact]
        public void FrequencyStepsWidenAtEachBandEdge()
        {
            ushort[] indexes = { 0, 199, 200, 475, 476, 775, 776, 777 };
            // Steps are 0.15 MHz to index 199 (30.85), then 0.25 from 31 (475 gives 99.75), 0.5
            // from 100 (775 gives 249.5), and 1 from 250.
            Assert.Equal(new[] { 1f, 30.85f, 31f, 99.75f, 100f, 249.5f, 250f, 251f }, indexes.Select(Utilities.indexToFreq));
        }

        [Fact]
        public void MakeFileListCountsOnlyAxtFiles()
        {
            AxtProject project = new AxtProject();
            project.ProjectLocation = AxtData.Folder("a.axt", "b.axt", "c.axtP", "d.txt", "e.axt.bak");
            // Only names ending in exactly ".axt" count, so "c.axtP" and "e.axt.bak" are left out;
            // the names are sorted before comparing.
            Assert.Equal(2, project.makeFileList());
            Assert.Equal(new[] { "a.axt", "b.axt" }, project.getVictimList().OrderBy(name => name));
        }
    }
}
