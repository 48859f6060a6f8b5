/*
 * Decodes a test record header from a byte array by reading its own scalar and fixed-width text
 * fields and handing the nested blocks, in layout order, to TESTERHWINFO (near end, then far end),
 * TESTINFO and CABLE_INFORMATION. Each nested parse takes the current offset and returns the next,
 * so the header's parse threads one offset through the whole layout and returns where the header
 * ends. The getters read values stored by parse, so they return defaults until it has run.
 */
using System;

namespace AlienXtalk
{
    internal class TEST_HEADER
    {

        private const int MAX_STRING_LEN = 32;
        /// <summary>
        /// Number of per-pair spec bytes; also the bound that getPairSpec checks.
        /// </summary>
        private const int SPEC_PAIRS = 4;

        private UInt32 RevNo;
        private String FileStart;
        private String TestID;
        private Int16 FileType;
        private UInt32 dateTime;
        public UInt32 DateTime { get { return dateTime; } }
        private String nearEndFwVersion;
        public String NearEndFwVersion { get { return nearEndFwVersion; } }
        private string FarEndFwVersion;
        private TESTERHWINFO NearEndInfo;       /* Near end tester unit test */
        private TESTERHWINFO FarEndInfo;		/* Far end tester unit test */
        private Byte[] nPairSpec = new Byte[SPEC_PAIRS];
        private TESTINFO CurrentTestNames;	/* Test Titles */
        private CABLE_INFORMATION cableInfo;
        private UInt16 TestType;
        private Byte[] Unused = new Byte[100];		/* 100 bytes, future eXpansion */
        private Int16 testPass; /* Contains the overall pass fail value of the test */
        public Int16 TestPass { get { return testPass; } }



        /// <summary>
        /// Creates the nested records up front so parse can hand them the offset directly and the
        /// getters never dereference null.
        /// </summary>
        public TEST_HEADER()
        {
            NearEndInfo = new TESTERHWINFO();
            FarEndInfo = new TESTERHWINFO();
            CurrentTestNames = new TESTINFO();
            cableInfo = new CABLE_INFORMATION();
        }

        public String getTestStandard()
        {
            return (cableInfo.TestStandard);
        }

        /// <summary>
        /// Returns the spec byte for pairNo 0 to 3; any other number, such as -1 or 4, gives 0xFF
        /// instead of indexing outside the array.
        /// </summary>
        public Byte getPairSpec(int pairNo)
        {
            if ((pairNo >= 0) && (pairNo < SPEC_PAIRS))
                return (nPairSpec[pairNo]);
            else
                return 0xFF;
        }

        public String getOperatorName()
        {
            return (CurrentTestNames.OperatorName);
        }

        public String getCompanyName()
        {
            return (CurrentTestNames.CompanyName);
        }

        public String getContractorName()
        {
            return (CurrentTestNames.ContractorName);
        }

        public UInt32 getNESerialNumber()
        {
            return (NearEndInfo.SerialNumber);
        }

        public UInt32 getFESerialNumber()
        {
            return (FarEndInfo.SerialNumber);
        }

        public UInt32 getNEModelNumber()
        {
            return (NearEndInfo.ModelNumber);
        }



        /// <summary>
        /// Fixed sizes are 4 + 16 + 32 + 2 + 4 + 32 + 32 bytes, then 32 for each tester block, 4
        /// pair specs and 164 for the test names, 354 bytes before the cable block; after it come 2
        /// + 2 + 100, so the returned offset is Index + 458 plus the cable block's length.
        /// </summary>
        public int parse(Byte[] testData, int Index)
        {
            Byte[] dataWord = new Byte[4];

            // parse the revNo
            Utilities.swapWords(dataWord, testData, Index);
            RevNo = BitConverter.ToUInt32(dataWord, 0);
            Index += sizeof(UInt32);
            // parse the FileStart
            for (int i = 0; i < 16; i++)
            {
                // FileStart is 16 bytes wide rather than MAX_STRING_LEN; like the other text
                // fields each byte becomes one char appended to the field's current value.
                FileStart += (Convert.ToChar(testData[Index]));
                Index++;
            }
            // parse the TestID
            for (int i = 0; i < MAX_STRING_LEN; i++)
            {
                TestID += (Convert.ToChar(testData[Index]));
                Index++;
            }
            // parse the FileType
            Utilities.swapBytes(dataWord, testData, Index);
            FileType = BitConverter.ToInt16(dataWord, 0);
            Index += sizeof(Int16);
            // parse the dateTime
            Utilities.swapWords(dataWord, testData, Index);
            dateTime = BitConverter.ToUInt32(dataWord, 0);
            Index += sizeof(UInt32);
            // parse the nearEndFwVersion
            for (int i = 0; i < MAX_STRING_LEN; i++)
            {
                nearEndFwVersion += (Convert.ToChar(testData[Index]));
                Index++;
            }
            // parse the farEndFWVersion
            for (int i = 0; i < MAX_STRING_LEN; i++)
            {
                FarEndFwVersion += (Convert.ToChar(testData[Index]));
                Index++;
            }
            // parse the tester Hardware NE information
            Index = NearEndInfo.parse(testData, Index);
            // parse the tester hardware FE information
            Index = FarEndInfo.parse(testData, Index);
            // parse the pair specs
            for (int i = 0; i < SPEC_PAIRS; i++)
            {
                nPairSpec[i] = testData[Index];
                Index++;
            }
            // parse the current test names
            Index = CurrentTestNames.parse(testData, Index);
            // parse the cable information
            Index = cableInfo.parse(testData, Index);
            // parse the test type
            Utilities.swapBytes(dataWord, testData, Index);
            TestType = BitConverter.ToUInt16(dataWord, 0);
            // sizeof(Int16) equals sizeof(UInt16), so the offset still advances by 2.
            Index += sizeof(Int16);
            // parse the test pass
            Utilities.swapBytes(dataWord, testData, Index);
            testPass = BitConverter.ToInt16(dataWord, 0);
            Index += sizeof(Int16);
            // parse unused
            for (int i = 0; i < 100; i++)
            {
                Unused[i] = testData[Index];
                Index++;
            }
            return Index;
        }
    }
}
