/*
 * Decodes one binary test record from a byte array and exposes its values through getters. parse
 * reads a generic test header, then an AXTINFO header whose revision, point count and test type
 * decide how much of the stream follows; only revision 1 goes further. The body is a fixed
 * sequence of 16-bit blocks, each read by passing the bytes at the running offset through
 * Utilities.swapBytes and then moving the offset by 2. Optional blocks are skipped according to
 * the test type. The nested AXTRESULTS, AVG_AXTRESULTS, AXTTESTNAMEINFO and DISTURBER readers each
 * take an offset and return the one after their last byte, so every read must run in stream order.
 */
using System;

namespace AlienXtalk
{
    /// <summary>
    /// Holds one decoded record. The data arrays stay null until parse reaches them, so before a
    /// finished revision-1 parse the getters return null. The FE or AACRF arrays also stay null
    /// when the test type leaves those blocks out of the stream.
    /// </summary>
    public class AxTalkData
    {
        private const int MAX_STRING_LEN = 32;
        /// <summary>
        /// Number of pair combinations per block; each combination gets its own array of
        /// stopFreqIndex points.
        /// </summary>
        private const int MAX_ANEXT_COMBO = 4;
        private const int MAX_PAIRS = 4;
        /// <summary>
        /// Size of the disturbers array. It matches the cap of 15 in AXTINFO.NumberOfdisturbers, so
        /// indexing by that count stays inside the array.
        /// </summary>
        private const int MAX_DISTURBERS = 15;

        private const int NE = 0;
        private const int FE = 1;

        /// <summary>
        /// Read first by parse; it supplies the instrument, operator, company and date fields.
        /// </summary>
        private TEST_HEADER GenericHeader;
        /// <summary>
        /// Decoded right after GenericHeader. Its point count and test type steer the whole rest of
        /// parse.
        /// </summary>
        private AXTINFO axtHeader;

        /// <summary>
        /// One frequency per point, produced by Utilities.indexToFreq from the point index.
        /// </summary>
        float[] graphDataFreq;
        Array graphDataFreqString;

        /// <summary>
        /// Indexed [combination][point], with combinations 0 to 3 in stream order and every point
        /// stored as raw tenths divided by 10.
        /// </summary>
        float[][] graphDataANEXT_NE;
        float[][] graphDataAACRF_NE;
        float[][] graphDataANEXT_FE;
        float[][] graphDataAACRF_FE;
        float[] avg_graphDataANEXT_NE;
        float[] avg_graphDataANEXT_FE;
        float[] avg_graphDataAACRF_NE;
        float[] avg_graphDataAACRF_FE;
        float[] limitANEXT;
        float[] avg_limitANEXT;
        float[] limitAACRF;
        float[] avg_limitAACRF;
        float[][] victimIL;
        /// <summary>
        /// Only the first NumberOfdisturbers entries are created by parse; the rest stay null.
        /// </summary>
        DISTURBER[] disturbers = new DISTURBER[MAX_DISTURBERS];
        /// <summary>
        /// Becomes true only as the very last step of parse, after every disturber has been read.
        /// </summary>
        bool validAxtData = false;

        public AxTalkData()
        {
            GenericHeader = new TEST_HEADER();
            axtHeader = new AXTINFO();
        }
        /// <summary>
        /// False both before parse runs and after a parse that stopped at a revision other than 1.
        /// </summary>
        public bool getvalidAxtdata()
        {
            return validAxtData;
        }
        /// <summary>
        /// One of the Utilities.TEST_TYPE_* values; it decides which optional blocks parse reads.
        /// </summary>
        public uint getTestType()
        {
            return axtHeader.TestType;
        }
        public short getTestPass()
        {
            return GenericHeader.TestPass;
        }
        /// <summary>
        /// Fixed-width text fields are padded with NUL characters, so each string getter trims them
        /// from the end.
        /// </summary>
        public string getTestStandard()
        {
            return GenericHeader.getTestStandard().TrimEnd('\x00');
        }
        /// <summary>
        /// Four model numbers map to fixed names and any other number is shown as its decimal
        /// digits. For example, model 999 with serials 12 and 34 gives 999 [12/34].
        /// </summary>
        public string getTestInstrumentStr()
        {
            uint modelNumber = GenericHeader.getNEModelNumber();
            string modelString;
            if (modelNumber == 848)
                modelString = "LANTEK 6";
            else if (modelNumber == 1280)
                modelString = "LANTEK 6A";
            else if (modelNumber == 1872)
                modelString = "LANTEK 7";
            else if (modelNumber == 4096)
                modelString = "LANTEK 7G";
            else
                modelString = modelNumber.ToString();

            // Produces "model [NE serial/FE serial]".
            return modelString + " [" + GenericHeader.getNESerialNumber() + "/" + GenericHeader.getFESerialNumber() + "]";
        }
        /// <summary>
        /// Number of frequency points, and so the length of every per-point array that parse
        /// builds.
        /// </summary>
        public ushort getStopFreqIndex()
        {
            return axtHeader.StopFreqIndex;
        }
        /// <summary>
        /// Read from the header, but parse does not use it to size anything.
        /// </summary>
        public ushort getStopFreq()
        {
            return axtHeader.StopFreq;
        }
        public float[] getgraphDataFreq()
        {
            return graphDataFreq;
        }
        public string getVictimTestName()
        {
            return axtHeader.getVictimTestName().TrimEnd('\x00');
        }
        public string getVictimJobName()
        {
            return axtHeader.getVictimJobName().TrimEnd('\x00');
        }
        public ushort getVictimInsignificant()
        {
            return axtHeader.getVictimInsignificant();
        }
        /// <summary>
        /// Combos 0 to 3 are in stream order. The FE getters return null unless the test type is
        /// TEST_TYPE_C, and the AACRF ones return null for TEST_TYPE_A.
        /// </summary>
        public float[] getgraphDataANEXT_NE_12()
        {
            return graphDataANEXT_NE?[0];
        }
        public float[] getgraphDataANEXT_NE_36()
        {
            return graphDataANEXT_NE?[1];
        }
        public float[] getgraphDataANEXT_NE_54()
        {
            return graphDataANEXT_NE?[2];
        }
        public float[] getgraphDataANEXT_NE_78()
        {
            return graphDataANEXT_NE?[3];
        }
        public float[] getgraphDataAACRF_NE_12()
        {
            return graphDataAACRF_NE?[0];
        }
        public float[] getgraphDataAACRF_NE_36()
        {
            return graphDataAACRF_NE?[1];
        }
        public float[] getgraphDataAACRF_NE_54()
        {
            return graphDataAACRF_NE?[2];
        }
        public float[] getgraphDataAACRF_NE_78()
        {
            return graphDataAACRF_NE?[3];
        }
        public float[] getgraphDataANEXT_FE_12()
        {
            return graphDataANEXT_FE?[0];
        }
        public float[] getgraphDataANEXT_FE_36()
        {
            return graphDataANEXT_FE?[1];
        }
        public float[] getgraphDataANEXT_FE_54()
        {
            return graphDataANEXT_FE?[2];
        }
        public float[] getgraphDataANEXT_FE_78()
        {
            return graphDataANEXT_FE?[3];
        }
        public float[] getgraphDataAACRF_FE_12()
        {
            return graphDataAACRF_FE?[0];
        }
        public float[] getgraphDataAACRF_FE_36()
        {
            return graphDataAACRF_FE?[1];
        }
        public float[] getgraphDataAACRF_FE_54()
        {
            return graphDataAACRF_FE?[2];
        }
        public float[] getgraphDataAACRF_FE_78()
        {
            return graphDataAACRF_FE?[3];
        }
        /// <summary>
        /// The averages follow the same null rules as the per-combination getters above.
        /// </summary>
        public float[] getAVGgraphDataANEXT_NE()
        {
            return avg_graphDataANEXT_NE;
        }
        public float[] getAVGgraphDataANEXT_FE()
        {
            return avg_graphDataANEXT_FE;
        }
        public float[] getAVGgraphDataAACRF_NE()
        {
            return avg_graphDataAACRF_NE;
        }
        public float[] getAVGgraphDataAACRF_FE()
        {
            return avg_graphDataAACRF_FE;
        }
        /// <summary>
        /// The ANEXT limits are set by every revision-1 parse; the AACRF limits stay null for
        /// TEST_TYPE_A.
        /// </summary>
        public float[] getlimitANEXTArray()
        {
            return limitANEXT;
        }
        public float[] getlimitAACRFArray()
        {
            return limitAACRF;
        }
        public float[] getAVGlimitANEXTArray()
        {
            return avg_limitANEXT;
        }
        public float[] getAVGlimitAACRFArray()
        {
            return avg_limitAACRF;
        }
        public AXTRESULTS getPSANEXT_NE()
        {
            return axtHeader.getPSANEXT_NE();
        }

        /// <summary>
        /// An NPass of zero means a pass, so any set bit reports a failure. AXTRESULTS.getnPass
        /// gives the individual bits.
        /// </summary>
        public bool getPSANEXT_NE_pass()
        {
            if (axtHeader.getPSANEXT_NE().NPass == 0)
                return true;
            return false;
        }
        public AXTRESULTS getPSANEXT_FE()
        {
            return axtHeader.getPSANEXT_FE();
        }

        public bool getPSANEXT_FE_pass()
        {
            if (axtHeader.getPSANEXT_FE().NPass == 0)
                return true;
            return false;
        }

        public AXTRESULTS getPSAACRF_NE()
        {
            return axtHeader.getPSAACRF_NE();
        }

        public bool getPSAACRF_NE_pass()
        {
            if (axtHeader.getPSAACRF_NE().NPass == 0)
                return true;
            return false;
        }

        public AXTRESULTS getPSAACRF_FE()
        {
            return axtHeader.getPSAACRF_FE();
        }

        public bool getPSAACRF_FE_pass()
        {
            if (axtHeader.getPSAACRF_FE().NPass == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Averaged results, where NE is index 0 and FE is index 1 of the AXTINFO arrays.
        /// </summary>
        public AVG_AXTRESULTS getAVG_PSANEXT_NE()
        {
            return axtHeader.getAVG_PSANEXT_NE();
        }
        public AVG_AXTRESULTS getAVG_PSANEXT_FE()
        {
            return axtHeader.getAVG_PSANEXT_FE();
        }
        public AVG_AXTRESULTS getAVG_PSAACRF_NE()
        {
            return axtHeader.getAVG_PSAACRF_NE();
        }
        public AVG_AXTRESULTS getAVG_PSAACRF_FE()
        {
            return axtHeader.getAVG_PSAACRF_FE();
        }
        public string[] getDisturbers()
        {
            // Disturbers exist only after a complete parse; until then the result is empty.
            string[] names = new string[validAxtData ? axtHeader.NumberOfdisturbers : 0];
            for (int i =0; i<names.Length;i++)
            {
                // Each name comes from the disturber's 64-byte test-name field with the trailing
                // NULs removed.
                names[i] = disturbers[i].getDisturberName().TrimEnd('\x00');
            }
            return names;
        }
        public uint getDateTime()
        {
            return GenericHeader.DateTime;
        }
        public byte getPairSpec(int pairNo)
        {
            return GenericHeader.getPairSpec(pairNo);
        }
        public string getOperatorName()
        {
            return GenericHeader.getOperatorName().TrimEnd('\x00');
        }
        public string getCompanyName()
        {
            return GenericHeader.getCompanyName().TrimEnd('\x00');
        }
        public string getContractorName()
        {
            return GenericHeader.getContractorName().TrimEnd('\x00');
        }
        public string getFirmwareVersion()
        {
            return GenericHeader.NearEndFwVersion.TrimEnd('\x00');
        }

        /// <summary>
        /// parse stops right after the headers unless this value is 1.
        /// </summary>
        public short getAXTRevNo()
        {
            return axtHeader.RevNo;
        }

        /// <summary>
        /// Reads the whole record in one forward pass from offset 0. For N points the blocks are:
        /// ANEXT NE (8N bytes); AACRF NE (8N, skipped for TEST_TYPE_A); AACRF FE and ANEXT FE (8N
        /// each, only for TEST_TYPE_C); the 2N-byte averages and limits; 8N victim values; then the
        /// disturbers. With N = 10, TEST_TYPE_A needs 220 bytes between the headers and the
        /// disturbers, and TEST_TYPE_C needs 560.
        /// </summary>
        public void parse(byte[] testData)
        {
            int Index = 0;
            // One scratch buffer serves every value. It is handed to swapBytes with the source
            // offset and then read from position 0 by BitConverter.
            byte[] FourBytes = new byte[4];

            // Order matters here: the AXT header starts at the offset where the generic header's
            // parse ends.
            Index = GenericHeader.parse(testData, Index);

            Index = axtHeader.parse(testData, Index);

            // Any other revision returns with every data array still null and validAxtData false,
            // so callers should check getvalidAxtdata first.
            if (getAXTRevNo() != 1)
            {
                return;
            }

            // N is taken once here and sizes every block below.
            ushort stopFreqIndex = axtHeader.StopFreqIndex;
            uint testType = axtHeader.TestType;

            graphDataFreq = new float[stopFreqIndex];
            graphDataFreqString = Array.CreateInstance(typeof(String), stopFreqIndex);
            // Point indexes run from 0 to N-1, so for N = 10 both arrays hold 10 entries.
            for (ushort index = 0; index < stopFreqIndex; index++)
            {
                float freq = Utilities.indexToFreq(index);
                string freqStr = freq.ToString();
                graphDataFreq.SetValue(freq, index);
                graphDataFreqString.SetValue(freqStr, index);
            }
            // The layout is combination-major: all N points of combination 0, then all of
            // combination 1, and so on.
            graphDataANEXT_NE = new float[MAX_ANEXT_COMBO][];
            for (int p = 0; p < MAX_ANEXT_COMBO; p++)
            {
                graphDataANEXT_NE[p] = new float[stopFreqIndex];
                for (int idx = 0; idx < stopFreqIndex; idx++)
                {
                    Utilities.swapBytes(FourBytes, testData, Index);
                    // Raw values are signed tenths, so a raw -235 becomes -23.5.
                    graphDataANEXT_NE[p][idx] = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
                    Index += 2;
                }
            }

            // Test type TEST_TYPE_A carries no AACRF blocks. The same check is repeated for the
            // averages, the limits and each disturber, so the skips stay in step.
            if (testType != Utilities.TEST_TYPE_A)
            {
                graphDataAACRF_NE = new float[MAX_ANEXT_COMBO][];
                for (int p = 0; p < MAX_ANEXT_COMBO; p++)
                {
                    graphDataAACRF_NE[p] = new float[stopFreqIndex];
                    for (int idx = 0; idx < stopFreqIndex; idx++)
                    {
                        Utilities.swapBytes(FourBytes, testData, Index);
                        graphDataAACRF_NE[p][idx] = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
                        Index += 2;
                    }
                }
            }
            // Only test type TEST_TYPE_C carries far-end blocks. Here AACRF comes before ANEXT, the
            // reverse of the near-end order above.
            if (testType == Utilities.TEST_TYPE_C)
            {
                graphDataAACRF_FE = new float[MAX_ANEXT_COMBO][];
                for (int p = 0; p < MAX_ANEXT_COMBO; p++)
                {
                    graphDataAACRF_FE[p] = new float[stopFreqIndex];
                    for (int idx = 0; idx < stopFreqIndex; idx++)
                    {
                        Utilities.swapBytes(FourBytes, testData, Index);
                        graphDataAACRF_FE[p][idx] = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
                        Index += 2;
                    }
                }

                graphDataANEXT_FE = new float[MAX_ANEXT_COMBO][];
                for (int p = 0; p < MAX_ANEXT_COMBO; p++)
                {
                    graphDataANEXT_FE[p] = new float[stopFreqIndex];
                    for (int idx = 0; idx < stopFreqIndex; idx++)
                    {
                        Utilities.swapBytes(FourBytes, testData, Index);
                        graphDataANEXT_FE[p][idx] = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
                        Index += 2;
                    }
                }
            }

            // The averages use one point array per kind and the same skip rules and NE/FE order as
            // the blocks above, which keeps the offset aligned.
            avg_graphDataANEXT_NE = new float[stopFreqIndex];
            for (int idx = 0; idx < stopFreqIndex; idx++)
            {
                Utilities.swapBytes(FourBytes, testData, Index);
                avg_graphDataANEXT_NE[idx] = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
                Index += 2;
            }
            if (testType != Utilities.TEST_TYPE_A)
            {
                avg_graphDataAACRF_NE = new float[stopFreqIndex];
                for (int idx = 0; idx < stopFreqIndex; idx++)
                {
                    Utilities.swapBytes(FourBytes, testData, Index);
                    avg_graphDataAACRF_NE[idx] = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
                    Index += 2;
                }
            }
            if (testType == Utilities.TEST_TYPE_C)
            {
                avg_graphDataAACRF_FE = new float[stopFreqIndex];
                for (int idx = 0; idx < stopFreqIndex; idx++)
                {
                    Utilities.swapBytes(FourBytes, testData, Index);
                    avg_graphDataAACRF_FE[idx] = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
                    Index += 2;
                }

                avg_graphDataANEXT_FE = new float[stopFreqIndex];
                for (int idx = 0; idx < stopFreqIndex; idx++)
                {
                    Utilities.swapBytes(FourBytes, testData, Index);
                    avg_graphDataANEXT_FE[idx] = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
                    Index += 2;
                }
            }

            // The ANEXT limit and its average are read for every test type, each as 2N bytes. The
            // AACRF pair after them is read only when the type is not TEST_TYPE_A.
            limitANEXT = new float[stopFreqIndex];
            for (int p = 0; p < stopFreqIndex; p++)
            {
                Utilities.swapBytes(FourBytes, testData, Index);
                limitANEXT[p] = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
                Index += 2;
            }

            avg_limitANEXT = new float[stopFreqIndex];
            for (int p = 0; p < stopFreqIndex; p++)
            {
                Utilities.swapBytes(FourBytes, testData, Index);
                avg_limitANEXT[p] = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
                Index += 2;
            }

            if (testType != Utilities.TEST_TYPE_A)
            {
                limitAACRF = new float[stopFreqIndex];
                for (int p = 0; p < stopFreqIndex; p++)
                {
                    Utilities.swapBytes(FourBytes, testData, Index);
                    limitAACRF[p] = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
                    Index += 2;
                }
                avg_limitAACRF = new float[stopFreqIndex];
                for (int p = 0; p < stopFreqIndex; p++)
                {
                    Utilities.swapBytes(FourBytes, testData, Index);
                    avg_limitAACRF[p] = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
                    Index += 2;
                }

            }

            // Victim values are read for every test type, in the same combination-major layout as
            // the graph data.
            victimIL = new float[MAX_ANEXT_COMBO][];
            for (int pairindex = 0; pairindex < MAX_ANEXT_COMBO; pairindex++)
            {
                victimIL[pairindex] = new float[stopFreqIndex];
                for (int freqindex = 0; freqindex < stopFreqIndex; freqindex++)
                {
                    Utilities.swapBytes(FourBytes, testData, Index);
                    victimIL[pairindex][freqindex] = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
                    Index += 2;
                }
            }
            // The loop count comes from NumberOfdisturbers, which is capped at 15, so it stays
            // within the disturbers array. Each DISTURBER gets the test type and point count so it
            // can size its own blocks.
            for (int n = 0; n < axtHeader.NumberOfdisturbers; n++)
            {
                disturbers[n] = new DISTURBER(axtHeader.TestType, stopFreqIndex);
                Index = disturbers[n].parse(testData, Index);
            }
            validAxtData = true;
        }
    }

    //AxTalk Test Header
    /// <summary>
    /// Fixed-layout header read right after the generic test header.
    /// </summary>
    class AXTINFO
    {
        private const int NE = 0;
        private const int FE = 1;
        private const int NEFE = 2;

        private short revNo;
        private AXTTESTNAMEINFO VictimInfo;
        private short numberofDisturbers;
        private ushort stopFreq;
        private ushort stopFreqIndex;
        private uint testType;
        /// <summary>
        /// Two entries per group: index 0 is near end and 1 is far end. Both are read from the
        /// stream whatever the test type.
        /// </summary>
        private AXTRESULTS[] PSANEXT = new AXTRESULTS[2];
        private AXTRESULTS[] PSAACRF = new AXTRESULTS[2];
        private AVG_AXTRESULTS[] AVG_PSANEXT = new AVG_AXTRESULTS[2];
        private AVG_AXTRESULTS[] AVG_PSAACRF = new AVG_AXTRESULTS[2];
        /// <summary>
        /// Ten trailing header bytes, read only to step over the end of the header.
        /// </summary>
        private byte[] Unused = new byte[10];

        public short RevNo
        {
            get { return revNo; }
        }
        /// <summary>
        /// Values above 15 are capped to 15, which is the size of AxTalkData's disturbers array.
        /// </summary>
        public short NumberOfdisturbers
        {
            get
            {
                if (numberofDisturbers > 15)
                    return 15;
                return numberofDisturbers;
            }
        }
        public ushort StopFreq
        {
            get { return stopFreq; }
        }
        public ushort StopFreqIndex
        {
            get { return stopFreqIndex; }
        }
        public uint TestType
        {
            get { return testType; }
        }

        public AXTINFO()
        {
            VictimInfo = new AXTTESTNAMEINFO();
        }

        public string getVictimTestName()
        {
            return VictimInfo.NameofTest;
        }

        public string getVictimJobName()
        {
            return VictimInfo.JobName;
        }

        public ushort getVictimInsignificant()
        {
            return VictimInfo.Insignificant;
        }

        public AXTRESULTS getPSANEXT_NE()
        {
            return PSANEXT[NE];
        }

        public AXTRESULTS getPSANEXT_FE()
        {
            return PSANEXT[FE];
        }

        public AXTRESULTS getPSAACRF_NE()
        {
            return PSAACRF[NE];
        }

        public AXTRESULTS getPSAACRF_FE()
        {
            return PSAACRF[FE];
        }

        public AVG_AXTRESULTS getAVG_PSANEXT_NE()
        {
            return AVG_PSANEXT[NE];
        }
        public AVG_AXTRESULTS getAVG_PSANEXT_FE()
        {
            return AVG_PSANEXT[FE];
        }
        public AVG_AXTRESULTS getAVG_PSAACRF_NE()
        {
            return AVG_PSAACRF[NE];
        }
        public AVG_AXTRESULTS getAVG_PSAACRF_FE()
        {
            return AVG_PSAACRF[FE];
        }
        /// <summary>
        /// Reads a fixed 296-byte block: 2 bytes of revision, 98 of victim name info, 2 of
        /// disturber count, 2 of stop frequency, 2 of point count and 4 of test type. Then come
        /// 2×34 for PSANEXT, 2×34 for PSAACRF, 2×10 and 2×10 for the averages, and 10 unused bytes.
        /// The layout does not depend on the test type.
        /// </summary>
        public int parse(byte[] testData, int Index)
        {
            byte[] FourBytes = new byte[4];

            Utilities.swapBytes(FourBytes, testData, Index);
            revNo = BitConverter.ToInt16(FourBytes, 0);
            Index += 2;

            Index = VictimInfo.parse(testData, Index);

            Utilities.swapBytes(FourBytes, testData, Index);
            numberofDisturbers = BitConverter.ToInt16(FourBytes, 0);
            Index += 2;

            Utilities.swapBytes(FourBytes, testData, Index);
            stopFreq = BitConverter.ToUInt16(FourBytes, 0);
            Index += 2;

            Utilities.swapBytes(FourBytes, testData, Index);
            stopFreqIndex = BitConverter.ToUInt16(FourBytes, 0);
            Index += 2;

            // The test type is the only 4-byte field here, so it goes through swapWords rather
            // than swapBytes and the offset moves by 4.
            Utilities.swapWords(FourBytes, testData, Index);
            testType = BitConverter.ToUInt32(FourBytes, 0);
            Index += 4;


            // In each result group, NE at index 0 is read before FE at index 1.
            for (int p = 0; p < 2; p++)
            {
                PSANEXT[p] = new AXTRESULTS();
                Index = PSANEXT[p].parse(testData, Index);
            }
            for (int p = 0; p < 2; p++)
            {
                PSAACRF[p] = new AXTRESULTS();
                Index = PSAACRF[p].parse(testData, Index);
            }

            for (int p = 0; p < 2; p++)
            {
                AVG_PSANEXT[p] = new AVG_AXTRESULTS();
                Index = AVG_PSANEXT[p].parse(testData, Index);
            }
            for (int p = 0; p < 2; p++)
            {
                AVG_PSAACRF[p] = new AVG_AXTRESULTS();
                Index = AVG_PSAACRF[p].parse(testData, Index);
            }
            for (int p = 0; p < 10; p++)
            {
                Unused[p] = testData[Index++];
            }

            return Index;
        }
    }

    /// <summary>
    /// Per-pair summary of one result, 34 bytes in the stream. Each of the four arrays is read as a
    /// whole block (all dB values, then all limits, frequencies and worst cases), followed by a
    /// pass mask.
    /// </summary>
    public class AXTRESULTS
    {
        private const int MAX_PAIRS = 4;
        private ushort nPass;
        private float[] ndB = new float[MAX_PAIRS];
        private float[] nLimit = new float[MAX_PAIRS];
        private float[] nFreq = new float[MAX_PAIRS];
        private float[] worstCasedB = new float[MAX_PAIRS];
        public ushort NPass
        {
            get { return nPass; }
        }
        public AXTRESULTS()
        {
        }
        /// <summary>
        /// Returns the masked bit itself, not 0 or 1. With nPass 5 (binary 101), bit 2 gives 4 and
        /// bit 1 gives 0. Bits 16 to 31 always give 0 because nPass has only 16 bits.
        /// </summary>
        public ushort getnPass(int bitNo)
        {
            return (ushort)(nPass & (1 << bitNo));
        }
        /// <summary>
        /// A pair_no outside 0 to 3 throws IndexOutOfRangeException.
        /// </summary>
        public float getndB(int pair_no)
        {
            return ndB[pair_no];
        }
        public float getnLimit(int pair_no)
        {
            return nLimit[pair_no];
        }
        public float getnFreq(int pair_no)
        {
            return nFreq[pair_no];
        }
        public float getworstCasedB(int pair_no)
        {
            return worstCasedB[pair_no];
        }
        public int parse(byte[] testData, int Index)
        {
            byte[] FourBytes = new byte[4];
            for (int pairIdx = 0; pairIdx < MAX_PAIRS; pairIdx++)
            {
                Utilities.swapBytes(FourBytes, testData, Index);
                ndB[pairIdx] = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
                Index += 2;
            }
            for (int pairIdx = 0; pairIdx < MAX_PAIRS; pairIdx++)
            {
                Utilities.swapBytes(FourBytes, testData, Index);
                nLimit[pairIdx] = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
                Index += 2;
            }
            for (int pairIdx = 0; pairIdx < MAX_PAIRS; pairIdx++)
            {
                Utilities.swapBytes(FourBytes, testData, Index);
                // The stream stores a point index, which Utilities.indexToFreq converts to a
                // frequency just as it does for graphDataFreq.
                nFreq[pairIdx] = Utilities.indexToFreq((ushort)BitConverter.ToInt16(FourBytes, 0));
                Index += 2;
            }
            for (int pairIdx = 0; pairIdx < MAX_PAIRS; pairIdx++)
            {
                Utilities.swapBytes(FourBytes, testData, Index);
                worstCasedB[pairIdx] = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
                Index += 2;
            }
            Utilities.swapBytes(FourBytes, testData, Index);
            // Read unsigned so every bit of the mask is kept.
            nPass = BitConverter.ToUInt16(FourBytes, 0);
            Index += 2;
            return Index;
        }
    }
    /// <summary>
    /// A single averaged result with the same five fields as AXTRESULTS but one value each, 10
    /// bytes in the stream.
    /// </summary>
    public class AVG_AXTRESULTS
    {
        private float ndB;
        private float nLimit;
        private float nFreq;
        private float worstCasedB;
        private ushort nPass;
        public float NdB
        {
            get { return ndB; }
        }
        public float NLimit
        {
            get { return nLimit; }
        }
        public float NFreq
        {
            get { return nFreq; }
        }
        public float WorstCasedB
        {
            get { return worstCasedB; }
        }
        public ushort NPass
        {
            get { return nPass; }
        }

        public AVG_AXTRESULTS()
        {
        }

        public int parse(byte[] testData, int Index)
        {
            byte[] FourBytes = new byte[4];

            Utilities.swapBytes(FourBytes, testData, Index);
            ndB = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
            Index += 2;

            Utilities.swapBytes(FourBytes, testData, Index);
            nLimit = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
            Index += 2;

            Utilities.swapBytes(FourBytes, testData, Index);
            // As in AXTRESULTS, the stream holds a point index that is converted to a frequency.
            nFreq = Utilities.indexToFreq((ushort)BitConverter.ToInt16(FourBytes, 0));
            Index += 2;

            Utilities.swapBytes(FourBytes, testData, Index);
            worstCasedB = (BitConverter.ToInt16(FourBytes, 0)) / 10.0f;
            Index += 2;

            Utilities.swapBytes(FourBytes, testData, Index);
            nPass = BitConverter.ToUInt16(FourBytes, 0);
            Index += 2;

            return Index;
        }
    }
    /// <summary>
    /// Name block of 98 bytes: a 64-byte test name, a 32-byte job name and one 16-bit value.
    /// </summary>
    class AXTTESTNAMEINFO
    {
        private const int MAX_STRING_LEN = 32;
        private string nameofTest;
        private string jobName;
        private ushort insignificant;
        public string NameofTest
        {
            get { return nameofTest; }
        }
        public string JobName
        {
            get { return jobName; }
        }
        public ushort Insignificant
        {
            get { return insignificant; }
        }
        /// <summary>
        /// Each byte becomes one character through Convert.ToChar, so the NUL padding stays in the
        /// strings; the AxTalkData getters trim it. The fields start null, and string concatenation
        /// treats that as empty on the first +=.
        /// </summary>
        public int parse(byte[] testData, int Index)
        {
            byte[] FourBytes = new byte[4];

            // The test name field is 64 bytes, twice the MAX_STRING_LEN used for the job name.
            for (int p = 0; p < 64; p++)
            {
                nameofTest += Convert.ToChar(testData[Index]);
                Index += 1;
            }

            for (int p = 0; p < MAX_STRING_LEN; p++)
            {
                jobName += Convert.ToChar(testData[Index]);
                Index += 1;
            }

            Utilities.swapBytes(FourBytes, testData, Index);
            insignificant = BitConverter.ToUInt16(FourBytes, 0);
            Index += 2;
            return Index;
        }
    }

    /// <summary>
    /// The length of each disturber depends on the test type and stopFreqIndex passed in. For
    /// example, with 10 points and type TEST_TYPE_A it reads 98 + 80 + 320 = 498 bytes.
    /// </summary>
    class DISTURBER
    {
        private const int MAX_PAIRS = 4;
        private AXTTESTNAMEINFO DisturberInfo;
        /// <summary>
        /// These arrays are multidimensional: disturberIL is [pair, point], and the four raw arrays
        /// are [point, victim pair, target pair].
        /// </summary>
        private Array disturberIL;
        private Array rawANEXT;
        private Array rawAFEXT;
        private Array rawANEXTRemote;
        private Array rawAFEXTRemote;
        private ushort StopFreqIndex;
        private uint TestType;

        public DISTURBER(uint testType, ushort stopFreqIndex)
        {
            DisturberInfo = new AXTTESTNAMEINFO();
            TestType = testType;
            StopFreqIndex = stopFreqIndex;
        }

        public string getDisturberName()
        {
            return DisturberInfo.NameofTest;
        }
        public int parse(byte[] testData, int Index)
        {
            byte[] FourBytes = new byte[4];

            // Per disturber, the name block comes first, then 8N bytes of IL in tenths. After that
            // come raw blocks of 32N bytes each in hundredths: ANEXT always, AFEXT unless
            // TEST_TYPE_A, and the two remote blocks only for TEST_TYPE_C.
            Index = DisturberInfo.parse(testData, Index);

            disturberIL = Array.CreateInstance(typeof(float), MAX_PAIRS, StopFreqIndex);
            for (int p = 0; p < MAX_PAIRS; p++)
            {
                for (int i = 0; i < StopFreqIndex; i++)
                {
                    Utilities.swapBytes(FourBytes, testData, Index);
                    disturberIL.SetValue((BitConverter.ToInt16(FourBytes, 0)) / 10.0f, p, i);
                    Index += 2;
                }
            }
            // The point is the outermost loop, so the stream holds all 16 victim/target values for
            // one point before moving to the next.
            rawANEXT = Array.CreateInstance(typeof(float), StopFreqIndex, MAX_PAIRS, MAX_PAIRS);
            for (int freqIndex = 0; freqIndex < StopFreqIndex; freqIndex++)
            {
                for (int victim = 0; victim < MAX_PAIRS; victim++)
                {
                    for (int target = 0; target < MAX_PAIRS; target++)
                    {
                        Utilities.swapBytes(FourBytes, testData, Index);
                        // Raw blocks use hundredths, unlike the tenths elsewhere, so a raw 1234
                        // becomes 12.34.
                        rawANEXT.SetValue((BitConverter.ToInt16(FourBytes, 0)) / 100.0f, freqIndex, victim, target);
                        Index += 2;
                    }
                }
            }
            if (TestType != Utilities.TEST_TYPE_A)
            {
                rawAFEXT = Array.CreateInstance(typeof(float), StopFreqIndex, MAX_PAIRS, MAX_PAIRS);
                for (int freqIndex = 0; freqIndex < StopFreqIndex; freqIndex++)
                {
                    for (int victim = 0; victim < MAX_PAIRS; victim++)
                    {
                        for (int target = 0; target < MAX_PAIRS; target++)
                        {
                            Utilities.swapBytes(FourBytes, testData, Index);
                            rawAFEXT.SetValue((BitConverter.ToInt16(FourBytes, 0)) / 100.0f, freqIndex, victim, target);
                            Index += 2;
                        }
                    }
                }
            }
            // With 10 points, TEST_TYPE_C adds 320 bytes for AFEXT and 640 for the remote pair,
            // giving 1458 bytes per disturber.
            if (TestType == Utilities.TEST_TYPE_C)
            {
                rawANEXTRemote = Array.CreateInstance(typeof(float), StopFreqIndex, MAX_PAIRS, MAX_PAIRS);
                for (int freqIndex = 0; freqIndex < StopFreqIndex; freqIndex++)
                {
                    for (int victim = 0; victim < MAX_PAIRS; victim++)
                    {
                        for (int target = 0; target < MAX_PAIRS; target++)
                        {
                            Utilities.swapBytes(FourBytes, testData, Index);
                            rawANEXTRemote.SetValue((BitConverter.ToInt16(FourBytes, 0)) / 100.0f, freqIndex, victim, target);
                            Index += 2;
                        }
                    }
                }
                rawAFEXTRemote = Array.CreateInstance(typeof(float), StopFreqIndex, MAX_PAIRS, MAX_PAIRS);
                for (int freqIndex = 0; freqIndex < StopFreqIndex; freqIndex++)
                {
                    for (int victim = 0; victim < MAX_PAIRS; victim++)
                    {
                        for (int target = 0; target < MAX_PAIRS; target++)
                        {
                            Utilities.swapBytes(FourBytes, testData, Index);
                            rawAFEXTRemote.SetValue((BitConverter.ToInt16(FourBytes, 0)) / 100.0f, freqIndex, victim, target);
                            Index += 2;
                        }
                    }
                }
            }
            return Index;
        }
    }

}
