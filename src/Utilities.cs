/*
 * Holds the program's shared constants and lookup tables: label, report and error strings, file
 * extensions, and three seven-slot tables of series names, colours and brushes that the static
 * constructor fills before first use. It also provides byte-order helpers for multi-byte fields, a
 * mapping from a sample index to a frequency value, a decoder that turns a seconds count into a
 * DateTime, and date and time formatters that follow the current culture. Everything is static and
 * the arrays are public and not readonly, so every caller shares the same tables and any caller
 * can replace their entries.
 */
using System;
using System.Drawing;
namespace AlienXtalk
{
	public static class Utilities
	{
		/// <summary>
		/// Start values of the four bands used by indexToFreq; each later one equals the last value
		/// of the band before it plus that band's step, so the mapping has no gap or overlap at
		/// band edges.
		/// </summary>
		private const int START_FREQ_150KHz	 = 1000 ;
		private const int START_FREQ_250KHz	 = 31000 ;
		private const int START_FREQ_500KHz	 = 100000 ;
		private const int START_FREQ_1MHz	 = 250000 ;
		/// <summary>
		/// Maximum number of series pair data to process.
		/// </summary>
		public const int MAX_SERIES		= 7 ;	
		public const int TEST_TYPE_A = 262144 ;
		public const int TEST_TYPE_B = 524288 ;
		public const int TEST_TYPE_C = 1048576 ;
		/// <summary>
		/// Index values 0 to 3 for the four power-sum result kinds, declared in the same order as
		/// the label strings sPSANEXT_NE to sPSAACR_FE.
		/// </summary>
		public const int PSANEXT_NE		= 0 ;		
		public const int PSANEXT_FE		= 1 ;		
		public const int PSAACRF_NE		= 2 ;		
		public const int PSAACRF_FE		= 3 ;
		/// <summary>
		/// A file named x.axtP has the extension .axtP, which is not equal to .axt, so extension
		/// checks against AXT_EXT do not pick up project files.
		/// </summary>
		public const string AXT_EXT		= ".axt" ;		
		public const string AXT_PRJ_EXT	= ".axtP" ;	
		public const string AXT_SW		= "TALDELOR AXT Viewer" ;
		public const string sPairStr	= "Pair " ;
		public const string sLimit		= "Limit" ;
		public const string sPair12		= "1,2" ;
		public const string sPair36		= "3,6" ;
		public const string sPair54		= "5,4" ;
		public const string sPair78		= "7,8" ;
		public const string sAverage	= "Avg" ;
		public const string sAvgLimit	= "Avg Limit" ;
		public const string sPSANEXT_NE	= "PS ANEXT NE" ;
		public const string sPSANEXT_FE	= "PS ANEXT FE" ;
		public const string sPSAACR_NE	= "PS AACR-F NE" ;
		public const string sPSAACR_FE	= "PS AACR-F FE" ;
		public const string sPass		= "Pass" ;
		public const string sFail		= "Fail" ;
		public const string sNoData		= "No Data Available" ;
		public const string sNoSignificant 
			= "No Significant Data Available for this Victim Cable";
		public const string sInsignificant 	= " - Insignificant AXT";
		public const string sStartFreq	= "1 - " ;
		public const string sMHz		= "MHz" ;
		public const string sdB			= "dB" ;
		public const string sNA			= "N/A" ;
		public const string sReportTitle = "Northwind Instruments, Inc. Certified - Alien Crosstalk Report";
		public const string sJobName 	= "Job Name: "  ;
		public const string sReportDate = "Report Date: " ;
		public const string sSoftVer 	= "Software Version: ";
		public const string sFWVer 		= "Firmware Version: ";
		public const string sVictimCable = "Victim Cable: ";
		public const string sTestDate 	= "Test Date: ";
		public const string sTestTime 	= "Test Time: ";
		public const string sTestInstrument = "Test Instrument: ";
		public const string sTestStd 	= "Test Standard: ";
		public const string sFreqTitle 	= "Frequency Range: ";
		public const string sCompany 	= "Company: ";
		public const string sContractor = "Contractor: ";
		public const string sOverall 	= "Overall Result:   ";
		public const string sResult 	= "Result";
		public const string sPair 		= "Pairs";
		public const string sValue 		= "Value";
		public const string sFreq 		= "Freq";
		public const string sWorst 		= "Worst";
		public const string sMargin 	= "Margin";
		public const string sDisturbers = "Disturber Cables :";
		/// <summary>
		/// Registry subkey path; each doubled backslash is a C# escape for one separator.
		/// </summary>
		public const string sMRURegKey 	= "SOFTWARE\\Ideal Industries\\Alien Xtalk\\Recent File List" ;		
		public const string sHelpFile 	= "/AXT_Help.htm";
		public const string sUpdateURL 	= "http://www.northwind-instruments.example//support//software";
		public const string sOverwrite 	= "Press Yes to Overwrite, NO to Cancel";
		public const string sFileExists = "File already exists";
		public const string sError 		= "Error";

		public const string ERR_PRJ_LOC_UNDEFINED = "Project Location is Undefined.";
		public const string ERR_DIR_NOT_FOUND = "Directory Not Found.";
		public const string ERR_IO_DRIVE_INFO = "IO Error.";
		public const string ERR_READ_AXT = "Error reading AXT file.";
		public const string ERR_EOS_EXCEPTION = "End of Stream Exception.";
		public const string ERR_WRONG_VER = "Error parsing AXT data. Wrong version no.";
		public const string ERR_NO_SRC_LOC = "Source Location Does Not Exist.";
		public const string ERR_NO_DEST_LOC = "Destination Location Does Not Exist.";
		public const string ERR_NO_DIR_LOC = "Directory Locations Are Undefined.";
		public const string ERR_INVALID_PRJNAME = "Invalid Characters Used in Project Name.";
		public const string ERR_ONE_PRJ_ONLY = "Only One Project File is Allowed per Folder.";
		public const string ERR_INCORRECT_INPUT = "Incorrect Input.";	
		public const string ERR_OPEN_LOGO = "Error opening logo file" ;
		/// <summary>
		/// Composite format string; String.Format replaces {0} with the file name.
		/// </summary>
		public const string ERR_OPEN_PRJ = "The file '{0}' cannot be opened and will be removed from the Recent list(s)" ;

		/// <summary>
		/// Static pair strings initialization.
		/// </summary>
		public static string[] sPairs		= new string[MAX_SERIES] ;
		/// <summary>
		/// Sized by MAX_SERIES like sPairs and brushes, while the init methods fill only indices 0
		/// to 6, so raising MAX_SERIES without extending them leaves the new slots at Color.Empty
		/// here and null in the other two arrays.
		/// </summary>
		public static Color[] seriesColor	= new Color[MAX_SERIES] ;
		public static Brush[] brushes		= new Brush [MAX_SERIES] ;
		/// <summary>
		/// Initiate all the strings used for Pairs
		/// </summary>
		public static void initStrings () 
		{
			sPairs [0] = sLimit;
			sPairs [1] = sPair12;
			sPairs [2] = sPair36;
			sPairs [3] = sPair54;
			sPairs [4] = sPair78;
			sPairs [5] = sAverage;
			sPairs [6] = sAvgLimit;
		}
		/// <summary>
		/// This method fills the brushes table; initColors fills seriesColor. Both use the same
		/// colour at each index.
		/// </summary>
		public static void initBrushes () 
		{
			brushes [0] = Brushes.Red ;
			brushes [1] = Brushes.DarkRed ;
			brushes [2] = Brushes.Green ;
			brushes [3] = Brushes.Cyan ;
			brushes [4] = Brushes.Blue ;
			brushes [5] = Brushes.Black	;
			brushes [6] = Brushes.Orange ;	
		}

		public static void initColors () 
		{
			seriesColor	[0] = Color.Red ;
			seriesColor [1] = Color.DarkRed ;
			seriesColor	[2] = Color.Green ;
			seriesColor	[3] = Color.Cyan ;
			seriesColor	[4] = Color.Blue ;
			seriesColor	[5] = Color.Black ;
			seriesColor	[6] = Color.Orange	;
		}

		/// <summary>
		/// Static field initializers run before this body, so the three arrays already exist when
		/// the init methods fill them; this runs once, before the first use of any non-const static
		/// member.
		/// </summary>
		static Utilities () 
		{
			initStrings () ;
			initColors () ;
			initBrushes () ;
		}
		#region utilities
		//===========================================================================
		public static void swapBytes (byte[] swapBytes, byte[] byteArray, int start) 
		{
			// Reverses the two bytes at start into the first two destination slots, so 0x12 0x34
			// becomes 0x34 0x12, switching a 16-bit value between big- and little-endian order;
			// start+1 must lie inside byteArray and the destination needs at least two slots.
			swapBytes [0]= byteArray [start+1] ;
			swapBytes [1] = byteArray[start]	;
		}
		//===========================================================================
		public static void swapWords (byte[] swapWords, byte[] byteArray, int start) 
		{
			// Same reversal for four bytes: A B C D at start becomes D C B A, which needs start+3
			// inside byteArray and four destination slots.
			swapWords [0]= byteArray [start+3] ;
			swapWords [1]= byteArray [start+2] ;
			swapWords [2]= byteArray [start+1] ;
			swapWords [3] = byteArray[start]	;
		}
		//===========================================================================
		public static float indexToFreq (UInt16 index) 
		{
			float freq ;
			// Four linear bands with steps 150, 250, 500 and 1000: index 0 gives 1000, 199 gives
			// 30850, 200 gives 31000, 475 gives 99750, 476 gives 100000 and 776 gives 250000; the
			// int products cannot overflow for any UInt16 index.
			if (index < 200) 
			{
				freq = index*150 + START_FREQ_150KHz ;
			}	
			else if (index < 476 ) 
			{
				freq = (index-200)*250 + START_FREQ_250KHz ;
			}
			else if (index < 776) 
			{
				freq = (index-476)*500 + START_FREQ_500KHz ;
			}
			else 
			{
				freq = (index-776)*1000 + START_FREQ_1MHz ;
			}
			// Float division scales the result down by 1000, so index 199 returns 30.85 and index
			// 776 returns 250.
			freq = freq/1000;
			return freq ;
		}
		//===========================================================================
		/// <summary>
		/// This method formats the datetime structure.
		/// </summary>
		public static DateTime formatdateTimeStruct  (UInt32 time_word)
		{
			byte[] ptr1 = new byte [] { 31, 28,	31, 30,	31, 30,	31, 31,	30, 31,	30, 31 }; 
			byte[] ptr2 = new byte [] { 31,	29,	31,	30,	31,	30,	31,	31,	30,	31,	30,	31 };
			byte[] ptr ;
			// time_word counts seconds from the start of 1990, since 0 decodes to 1 January 1990
			// 00:00:00; the remainder within one 86400-second day gives the clock time.
			UInt32 hourseconds = time_word % 86400 ;
			byte  seconds	= (byte) (hourseconds % 60) ;
			byte  minutes	= (byte)((hourseconds / 60) % 60) ;
			byte  hours		= (byte)(((hourseconds / 60) / 60) % 24) ;
			UInt32 days		= time_word / 86400 ;
			// Whole 365-day years are counted first and leap days are corrected next: offsets with
			// (year + 2) % 4 == 0 are leap years (1992, 1996, ...), and (year + 1) / 4 counts such
			// years before the current one, e.g. 1 for year 3.
			UInt32 year		= days / 365 ;
			days = days % 365 ;
			//	fudge for missing leap day in next lines.
			days = days - ((year + 1) /4) ;
			// days is unsigned, so subtracting past zero wraps and the int cast sees a negative
			// value; the date then falls in the previous year, which has 366 days if it is a leap
			// year. Example: 1095 days gives year 3 and days 0 - 1 = -1, so year 2 (1992) with day
			// index 365, which the leap table turns into 31 December. A UInt32 spans about 136
			// years, so the correction is at most 34 days and one step back is enough.
			if (((int)days) < 0)
			{
				year = year - 1 ; days = days + 365 ;
				if ( (year + 2) % 4 == 0)
					days = days + 1;
			}
			UInt16 years = (UInt16) (year + 1990) ;

			// ptr2 differs from ptr1 only in giving February 29 days.
			if ((year + 2) % 4 == 0)
				ptr = ptr2;
			else
				ptr = ptr1;

			int i = 0 ;
			// Month lengths are subtracted until the remainder fits in the current month; i is
			// then the zero-based month and days the zero-based day of that month.
			for (i= 0;days >= ptr [i]; days = days-ptr [i], i = i+1)
			{}
			byte month = (byte)(i + 1);
			byte day =(byte) (days + 1);
			
			return new DateTime (years, month, day, hours, minutes, seconds) ;
		}
		//===========================================================================
		public static string formatdateTimeString (DateTime dT) 
		{
			// F is the current culture's full date and long time pattern.
			return	String.Format("{0:F}", dT);
		}


		public static string formatShortDateString (DateTime dT) 
		{
			// d is the current culture's short date pattern.
			return	String.Format("{0:d}", dT);
		}

		public static string formatLongTimeString (DateTime dT) 
		{
			// T is the current culture's long time pattern.
			return	String.Format("{0:T}", dT);
		}
		#endregion
	}
}
