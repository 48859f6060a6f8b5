/*
 * Decodes one fixed-layout binary cable record from a byte array into private fields, reading them
 * strictly in declaration order from a caller-given offset. Each 4-byte value first goes through
 * Utilities.swapWords and each 2-byte value through Utilities.swapBytes into a scratch buffer, and
 * BitConverter then reads that buffer. The three text fields are copied byte by byte into strings,
 * and the single-byte pair specifications are copied as they stand. parse returns the offset just
 * past the record, so a caller can keep reading from the same array. Afterwards only the test
 * standard name is exposed.
 */
using System;

namespace AlienXtalk
{
    class CABLE_INFORMATION
    {
        /// <summary>
        /// MAX_STRING_LEN, SPEC_PAIRS and CURVE_POINTS set the loop counts in parse, so changing
        /// any of them shifts every later field and the returned offset.
        /// </summary>
        private const int MAX_STRING_LEN = 32;
        private const int SPEC_PAIRS = 4;     /* max num pairspec */
        private const int MAX_PAIRS = SPEC_PAIRS;     /* max num pairs   */
        private const int CURVE_POINTS = 18;   /* max num curve points */
        private uint  baseCableType;          /* 0-Unknown, 1-Copper, 2-Fiber, 3 - MIMO, 4 - LTAP */
        private uint  cableType;              /* one of cableType enum */
        private uint  adapterNE;              /* one of offAdapter enum */
        private uint  adapterFE;              /* one of offAdapter enum */
        /// <summary>
        /// Built by appending one char per byte, so it holds all 32 characters, including the
        /// terminating zero and whatever bytes follow it, rather than stopping at the terminator.
        /// </summary>
        private string cableName;                  /* 32 characters, null terminated */
        /// <summary>
        /// Sized by the same constant that parse loops over, so each curve array is filled
        /// completely with 18 values.
        /// </summary>
        private short[] ACRCurve = new short[ CURVE_POINTS];        /* ACR curve points */
        private short ACRLimit;                /* dB */
        private ushort ACRMethod;              /* enum: absolute, relative */
        private short[] attenCurve = new short[CURVE_POINTS];     /* attenuation curve points */
        private int attenLength;              /* attenuation length in meters */
        private ushort attenMethod;            /* enum: absolute, relative */
        private short attenMin;                /* dB */
        private uint autoTestVec;             /* bit field of auto tests */
        private short capMax;                  /* nF */
        private short delayLimit;              /* ns */
        private short skewLimit;               /* ns */
        private short impedanceMax;            /* tenths of ohms */
        private short impedanceMin;            /* tenths of ohms */
        private short lengthMax;               /* meters */
        private short lengthMin;               /* meters */
        private short loopResMax;              /* tenths of ohms */
        private ushort moduleCode;             /* one of moduleCode */
        private ushort pairs;                  /* number of pairs (2, 4)  */
        private byte[] pairSpec = new byte[SPEC_PAIRS];         /* pair specification vector */
        private ushort pins;                   /* number of pins (6, 8) */
        private short[] propRate = new short[SPEC_PAIRS];        /* tenths of a percent  */
        private short[] RLCurve = new short[CURVE_POINTS];        /* return loss curve points */
        private short rtnLossLimit;            /* dB */
        private ushort RLMethod;               /* enum: absolute, relative */
        private short scanBandwidth;           /* .001 *hz  */
        private short startFreq;               /* .001 *hz  */
        private short stopFreq;                /* .001 *hz  */
        private short gradeStartFreq;          /* .001 *hz  */
        private short gradeStopFreq;           /* .001 *hz  */
        private short[] ElFextCurve = new short[CURVE_POINTS];    /* ElFext curve points */
        private short ElFextLimit;             /* dB */
        private ushort ElFextMethod;           /* enum: absolute, relative */
        private short[] NEXTCurve = new short[CURVE_POINTS];      /* NEXT curve points */
        private short NEXTLimit;               /* dB */
        private ushort NEXTMethod;             /* enum: absolute, relative */
        private uint  info;                   /* bit field of informative tests */
        private uint  marginalAllowed;        /* bit field if marginal results are allowed */
        private string testStandard;               /* 32 characters, null terminated */
        private string manufacturerCableName;               /* 32 characters, null terminated */
        private short currentManufacturerIndex;      /* index into the manufacturer cable type table */
        private short[] NVPValues = new short[SPEC_PAIRS];           /* tenths of a percent */

        /// <summary>
        /// Returns the value after parse has dropped its first two characters, or null if parse has
        /// not run.
        /// </summary>
        public string TestStandard
        {
            get { return testStandard; }
        }

        /// <summary>
        /// Reads 382 bytes starting at Index and returns Index + 382; for example, a record at
        /// offset 100 yields 482. testData must hold that many bytes from Index, or the byte
        /// indexing throws partway through and leaves the fields read so far already set. Each
        /// field's offset depends on every field before it, so the order of these statements is the
        /// record layout.
        /// </summary>
        public int parse(byte[] testData, int Index)
        {
            // One four-byte scratch buffer is reused for every numeric field; the two-byte reads
            // look only at its first two bytes, so bytes 2 and 3 left over from an earlier
            // four-byte read do not matter.
            byte[] swappedData = new byte[4];

            Utilities.swapWords(swappedData, testData, Index);
            baseCableType = BitConverter.ToUInt32(swappedData, 0);
            // Each read advances Index by the field width so the next field starts right after it;
            // a missing increment would misalign every later value.
            Index += 4;

            Utilities.swapWords(swappedData, testData, Index);
            cableType = BitConverter.ToUInt32(swappedData, 0);
            Index += 4;

            Utilities.swapWords(swappedData, testData, Index);
            adapterNE = BitConverter.ToUInt32(swappedData, 0);
            Index += 4;

            Utilities.swapWords(swappedData, testData, Index);
            adapterFE = BitConverter.ToUInt32(swappedData, 0);
            Index += 4;

            // All 32 bytes are consumed whatever the text length, which keeps later offsets fixed.
            // cableName starts as null, and C# concatenation treats null as empty, so the first
            // pass gives a one-character string. Because the loop appends to the current value,
            // the name is exactly 32 characters only when parse runs on a fresh instance.
            for (int i = 0; i < MAX_STRING_LEN; i++)
            {   //string len usually only 20-23
                // Convert.ToChar maps each byte to the char with the same code (0 to 255), so no
                // text encoding is applied.
                cableName += Convert.ToChar(testData[Index]);
                Index++;
            }

            // 18 points of two bytes each take 36 bytes; relative to the record start, the ACR
            // curve occupies bytes 48 to 83.
            for (int i = 0; i < CURVE_POINTS; i++)
            {
                Utilities.swapBytes(swappedData, testData, Index);
                ACRCurve[i] = BitConverter.ToInt16(swappedData, 0);
                Index += 2;
            }

            Utilities.swapBytes(swappedData, testData, Index);
            ACRLimit = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            ACRMethod = BitConverter.ToUInt16(swappedData, 0);
            Index += 2;

            for (int i = 0; i < CURVE_POINTS; i++)
            {
                Utilities.swapBytes(swappedData, testData, Index);
                attenCurve[i] = BitConverter.ToInt16(swappedData, 0);
                Index += 2;
            }

            // attenLength is the only signed 32-bit field; it goes through swapWords like the
            // unsigned 4-byte fields but is read with ToInt32.
            Utilities.swapWords(swappedData, testData, Index);
            attenLength = BitConverter.ToInt32(swappedData, 0);
            Index += 4;

            Utilities.swapBytes(swappedData, testData, Index);
            attenMethod = BitConverter.ToUInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            attenMin = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapWords(swappedData, testData, Index);
            autoTestVec = BitConverter.ToUInt32(swappedData, 0);
            Index += 4;

            Utilities.swapBytes(swappedData, testData, Index);
            capMax = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            delayLimit = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            skewLimit = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            impedanceMax = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            impedanceMin = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            lengthMax = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            lengthMin = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            loopResMax = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            moduleCode = BitConverter.ToUInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            pairs = BitConverter.ToUInt16(swappedData, 0);
            Index += 2;

            // The pair specifications are single bytes, so they are copied directly without a swap
            // call.
            for (int i = 0; i < SPEC_PAIRS; i++)
            {
                pairSpec[i] = testData[Index];
                Index++;
            }

            Utilities.swapBytes(swappedData, testData, Index);
            pins = BitConverter.ToUInt16(swappedData, 0);
            Index += 2;

            // One propagation-rate value is read per spec pair, 8 bytes in all, right after the
            // 2-byte pin count.
            for (int i = 0; i < SPEC_PAIRS; i++)
            {
                Utilities.swapBytes(swappedData, testData, Index);
                propRate[i] = BitConverter.ToInt16(swappedData, 0);
                Index += 2;
            }

            for (int i = 0; i < CURVE_POINTS; i++)
            {
                Utilities.swapBytes(swappedData, testData, Index);
                RLCurve[i] = BitConverter.ToInt16(swappedData, 0);
                Index += 2;
            }

            Utilities.swapBytes(swappedData, testData, Index);
            rtnLossLimit = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            RLMethod = BitConverter.ToUInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            scanBandwidth = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            startFreq = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            stopFreq = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            gradeStartFreq = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            gradeStopFreq = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            for (int i = 0; i < CURVE_POINTS; i++)
            {
                Utilities.swapBytes(swappedData, testData, Index);
                ElFextCurve[i] = BitConverter.ToInt16(swappedData, 0);
                Index += 2;
            }

            Utilities.swapBytes(swappedData, testData, Index);
            ElFextLimit = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            ElFextMethod = BitConverter.ToUInt16(swappedData, 0);
            Index += 2;

            for (int i = 0; i < CURVE_POINTS; i++)
            {
                Utilities.swapBytes(swappedData, testData, Index);
                NEXTCurve[i] = BitConverter.ToInt16(swappedData, 0);
                Index += 2;
            }

            Utilities.swapBytes(swappedData, testData, Index);
            NEXTLimit = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            Utilities.swapBytes(swappedData, testData, Index);
            NEXTMethod = BitConverter.ToUInt16(swappedData, 0);
            Index += 2;

            Utilities.swapWords(swappedData, testData, Index);
            info = BitConverter.ToUInt32(swappedData, 0);
            Index += 4;

            Utilities.swapWords(swappedData, testData, Index);
            marginalAllowed = BitConverter.ToUInt32(swappedData, 0);
            Index += 4;

            // Like cableName, this appends 32 characters to a field that starts as null, consuming
            // a fixed 32 bytes.
            for (int i = 0; i < MAX_STRING_LEN; i++)
            {
                testStandard += Convert.ToChar(testData[Index]);
                Index += 1;
            }
            // Drops the first two of the 32 characters read, so the stored standard name has 30
            // characters and still includes any trailing zero characters.
            testStandard = testStandard.Remove(0, 2);

            // This name is kept at its full 32 characters, unlike testStandard, which is trimmed.
            for (int i = 0; i < MAX_STRING_LEN; i++)
            {
                manufacturerCableName += Convert.ToChar(testData[Index]);
                Index += 1;
            }

            Utilities.swapBytes(swappedData, testData, Index);
            currentManufacturerIndex = BitConverter.ToInt16(swappedData, 0);
            Index += 2;

            // The four NVP values are the last 8 bytes of the record, at bytes 374 to 381 relative
            // to its start.
            for (int i = 0; i < SPEC_PAIRS; i++)
            {
                Utilities.swapBytes(swappedData, testData, Index);
                NVPValues[i] = BitConverter.ToInt16(swappedData, 0);
                Index += 2;
            }

            // This is the offset in testData of the first byte after the record, where the
            // caller's next read starts.
            return Index;
        }
    }
}
