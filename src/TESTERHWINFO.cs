/*
 * Decodes a fixed block of eight 32-bit values from a byte array into one tester's hardware
 * record, of which only the serial and model numbers are exposed; the caller passes the start
 * offset and continues from the offset returned.
 */
using System;

namespace AlienXtalk
{
    internal class TESTERHWINFO
    {
        private UInt32 serialNumber;
        public UInt32 SerialNumber { get { return serialNumber; } }
        private UInt32 modelNumber;
        public UInt32 ModelNumber { get { return modelNumber; } }
        private UInt32 DigitalSerialNumber;
        private UInt32 DigitalRev;
        private UInt32 AnalogSerialNumber;
        private UInt32 AnalogRev;
        private UInt32 AdapterSn;
        private UInt32 AdapterInfo;

        public TESTERHWINFO()
        {
        }

        /// <summary>
        /// Reads the eight values in declared order, each passed through Utilities.swapWords into
        /// the shared dataWord buffer and then BitConverter, advancing Index by 4 every time, so
        /// the block spans 32 bytes and a start of 10 returns 42.
        /// </summary>
        public int parse(Byte[] testData, int Index)
        {
            // Four-byte scratch buffer reused for every field.
            Byte[] dataWord = new Byte[4];

            Utilities.swapWords(dataWord, testData, Index);
            serialNumber = BitConverter.ToUInt32(dataWord, 0);
            Index += sizeof(UInt32);

            Utilities.swapWords(dataWord, testData, Index);
            modelNumber = BitConverter.ToUInt32(dataWord, 0);
            Index += sizeof(UInt32);

            Utilities.swapWords(dataWord, testData, Index);
            DigitalSerialNumber = BitConverter.ToUInt32(dataWord, 0);
            Index += sizeof(UInt32);

            Utilities.swapWords(dataWord, testData, Index);
            DigitalRev = BitConverter.ToUInt32(dataWord, 0);
            Index += sizeof(UInt32);

            Utilities.swapWords(dataWord, testData, Index);
            AnalogSerialNumber = BitConverter.ToUInt32(dataWord, 0);
            Index += sizeof(UInt32);

            Utilities.swapWords(dataWord, testData, Index);
            AnalogRev = BitConverter.ToUInt32(dataWord, 0);
            Index += sizeof(UInt32);

            Utilities.swapWords(dataWord, testData, Index);
            AdapterSn = BitConverter.ToUInt32(dataWord, 0);
            Index += sizeof(UInt32);

            Utilities.swapWords(dataWord, testData, Index);
            AdapterInfo = BitConverter.ToUInt32(dataWord, 0);
            Index += sizeof(UInt32);

            return Index;
        }
    }
}
