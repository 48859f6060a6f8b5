/*
 * Decodes the test result, a second 16-bit value and five fixed-width text fields (two test names,
 * operator, company, contractor) from a byte array, advancing an offset that is returned to the
 * caller.
 */
using System;

namespace AlienXtalk
{
    internal class TESTINFO
    {
        /// <summary>
        /// Width in bytes of each text field; the whole layout is 2 + 2 + 5 × 32 = 164 bytes, so
        /// parse returns Index + 164.
        /// </summary>
        private const int MAX_STRING_LEN = 32;
        private UInt16 TestResult;
        private UInt16 DoubleID;
        private String NameofTest1;
        private String NameofTest2;
        private String operatorName;
        public String OperatorName { get { return operatorName; } }
        private String companyName;
        public String CompanyName { get { return companyName; } }
        private String contractorName;
        public String ContractorName { get { return contractorName; } }

        public int parse(Byte[] testData, int Index)
        {
            // Only the first two bytes are read back by ToUInt16, though the buffer holds four.
            Byte[] dataWord = new Byte[4];

            // parse test result
            Utilities.swapBytes(dataWord, testData, Index);
            TestResult = BitConverter.ToUInt16(dataWord, 0);
            Index += sizeof(UInt16);
            // parse the double id
            Utilities.swapBytes(dataWord, testData, Index);
            DoubleID = BitConverter.ToUInt16(dataWord, 0);
            Index += sizeof(UInt16);
            // parse name of test 1
            for (int i = 0; i < MAX_STRING_LEN; i++)
            {
                // Convert.ToChar maps each byte to the char with the same code, so every byte of
                // the field is kept, padding included; the text starts from the field's current
                // value, which is null on a new instance and is treated as empty by concatenation.
                NameofTest1 += Convert.ToChar(testData[Index]);
                Index++;
            }
            // parse name of test 2
            for (int i = 0; i < MAX_STRING_LEN; i++)
            {
                NameofTest2 += Convert.ToChar(testData[Index]);
                Index++;
            }
            // parse operator name
            for (int i = 0; i < MAX_STRING_LEN; i++)
            {
                operatorName += Convert.ToChar(testData[Index]);
                Index++;
            }
            // parse company name
            for (int i = 0; i < MAX_STRING_LEN; i++)
            {
                companyName += Convert.ToChar(testData[Index]);
                Index++;
            }
            // parse contractor name
            for (int i = 0; i < MAX_STRING_LEN; i++)
            {
                contractorName += Convert.ToChar(testData[Index]);
                Index++;
            }

            return Index;
        }

        public TESTINFO()
        {
        }
    }
}
