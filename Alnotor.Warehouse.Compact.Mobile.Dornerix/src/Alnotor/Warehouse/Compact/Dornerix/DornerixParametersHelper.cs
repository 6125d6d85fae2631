/*
 * Holds constants for talking to the scanner service: broadcast action and extra names as strings,
 * and numeric parameter codes as ints. paramsDic maps six of those names to their code plus a
 * second value of 0. Nothing here has behavior; callers read the fields or look up paramsDic by
 * name. Because the fields are static readonly rather than const, other assemblies read their
 * values at run time instead of copying them in when they are compiled.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact.Dornerix
{
    /// <summary>
    /// Table of scanner broadcast names and numeric parameter codes for the Dornerix scanner service;
    /// the codes are passed to the device as they stand, so changing a value changes which scanner
    /// setting is read or written.
    /// </summary>
    public class DornerixParametersHelper
    {
	    /// <summary>
	    /// Intent actions and extra keys are matched as exact strings, so spelling and case must
	    /// agree with what the device's scanner service sends.
	    /// </summary>
	    public static readonly string SCANACTION = "com.android.server.scannerservice.broadcast";
	    public static readonly string ScannerENABLED = "com.android.scanner.ENABLED";
	    public static readonly string ScannerData = "scannerdata";

		/*Barcode property constants*/
	    public static readonly string CodeType = "codetype";
	
		/// <summary>
		/// ILLUMINATION stands apart at 906, while the other general settings run from 1 to 14 with
		/// no field using 5.
		/// </summary>
		public static readonly int ILLUMINATION 		= 	906;
		public static readonly int LASTER_ONTIME 		= 	1;
		public static readonly int SCAN_ANGLE 			= 	2;
		public static readonly int TIMEOUT_SAMESYMBOL 	= 	3;
		public static readonly int SECURITY_LEVEL 		= 	4;
		public static readonly int BIDIRECTIONAL 		= 	6;
		public static readonly int LIGHTS 				= 	7;
		public static readonly int LCD_DISPLAY 			= 	8;
		public static readonly int ILLUMINATION_LEVEL 	= 	9;
		public static readonly int DECODETIMEOUT 		= 	10;
		public static readonly int ADAPTIVE_SCANNING 	= 	11;
		public static readonly int CONTINUOUS_SCAN_FLAGS = 	12;
		public static readonly int EXP_LEVEL 			= 	13;
		public static readonly int PICKLIST_MODE 		= 	14;

		/// <summary>
		/// Symbology codes are laid out in blocks that start at a multiple of 16 plus 1 (257, 289,
		/// 305, 321 and so on), and a symbology's own options follow its code within the same
		/// block. The UPC and EAN options run on from 257 through 281.
		/// </summary>
		public static readonly int UPCA 		= 257;
		public static readonly int UPCE 		= 258;
		public static readonly int UPCE1 		= 259;
		public static readonly int EAN8 		= 260;
		public static readonly int EAN13 		= 261;
		public static readonly int BOOKLAND 		= 262;
		public static readonly int UPCA_CHK 		= 263;
		public static readonly int UPCE_CHK 		= 264;
		public static readonly int UPCE1_CHK = 265;
		public static readonly int EAN13_CHK_SEND = 266;
		public static readonly int EAN8_CHK_SEND = 267;
		public static readonly int UPCA_PREAM 	= 268;
		public static readonly int UPCE_PREAM 	= 269;
		public static readonly int UPCE1_PREAM 	= 270;
		public static readonly int UPCE_TO_A 	= 271;
		public static readonly int UPCE1_TO_A 	= 272;
		public static readonly int EAN8_TO_13 = 273;
		public static readonly int COUPON 		= 274;
		public static readonly int UPCE_EXPANDED = 275;
		public static readonly int EAN13_2 		= 280;
		public static readonly int EAN13_5 		= 281;
		public static readonly int CODE128 		= 289;
		/// <summary>
		/// Length limits sit at the symbology code plus 1 and plus 2, as here with CODE128 at 289;
		/// the same pattern holds for CODE39, CODE93, QRCODE, DM, PDF417 and the others below.
		/// </summary>
		public static readonly int CODE128_LEN_MIN = 290;
		public static readonly int CODE128_LEN_MAX 		= 291;
		public static readonly int ISBT128 		= 292;
		public static readonly int GS1128 		= 293;
		public static readonly int ISBT128_PREDEFINED  =294;
		public static readonly int CODE39 		= 305;
		public static readonly int TRIC39 		= 306;
		public static readonly int CODE39_FULL_ASCII 	= 307;
		public static readonly int CODE39_TO_CODE32 	= 308;
		public static readonly int CODE32_PREFIX 		= 309; 
		public static readonly int CODE39_LEN_MIN = 310;
		public static readonly int CODE39_LEN_MAX = 311;
		public static readonly int CODE39_CHK 		= 312;
		public static readonly int CODE39_VER 		= 313;
		public static readonly int CODE93 		= 321;
		public static readonly int CODE93_LEN_MIN = 322;
		public static readonly int CODE93_LEN_MAX = 323;
		public static readonly int CODE11 		= 337;
		public static readonly int CODE11_LEN_MIN = 338;
		public static readonly int CODE11_LEN_MAX = 339;
		public static readonly int CODE11_CHK_VER = 340;
		public static readonly int CODE11_CHK 		= 341;
		public static readonly int I25 			= 353;
		public static readonly int I25_LEN_MIN 	= 354;
		public static readonly int I25_LEN_MAX 	= 355;
		public static readonly int D25 			= 369;
		public static readonly int D25_LEN_MIN = 370;
		public static readonly int D25_LEN_MAX = 371;
		public static readonly int C25 			= 385;
		public static readonly int C25_LEN_MIN = 386;
		public static readonly int C25_LEN_MAX = 387;
		public static readonly int CODEBAR 		= 401;
		public static readonly int CODEBAR_LEN_MIN = 402;
		public static readonly int CODEBAR_LEN_MAX = 403;
		public static readonly int CODEBAR_STOP_START = 404;
		/// <summary>
		/// The numbering jumps from CODEBAR_STOP_START at 404 to MSI at 513; no field uses the
		/// codes in between.
		/// </summary>
		public static readonly int MSI 			= 513;
		public static readonly int MSI_LEN_MIN 	= 514;
		public static readonly int MSI_LEN_MAX 	= 515;
		public static readonly int RSS14 		= 529;
		public static readonly int RSS_LIMIT 	= 530;
		public static readonly int RSS_EXPANDED 	= 531;
		public static readonly int RSS_TO_UPCEAN = 532;
		public static readonly int QRCODE 		= 545;
		public static readonly int QRCODE_LEN_MIN = 546;
		public static readonly int QRCODE_LEN_MAX = 547;
		public static readonly int QRINVERSE 	= 548;
		public static readonly int MICROQR 		= 549;
		public static readonly int DM 			= 561;
		public static readonly int DM_LEN_MIN 	= 562;
		public static readonly int DM_LEN_MAX 	= 563;
		public static readonly int DMINVERSE 	= 564;
		public static readonly int DMI 			= 565;
		public static readonly int CHINAPOST 	= 577;
		public static readonly int CHINAPOST_LEN_MIN = 578;
		public static readonly int CHINAPOST_LEN_MAX = 579;
		public static readonly int M25 			= 593;
		public static readonly int M25_LEN_MIN = 594;
		public static readonly int M25_LEN_MAX = 595;
		public static readonly int POSTNET 		= 609;
		public static readonly int PLANET 		= 610;
		public static readonly int BRITISHPOST = 611;
		public static readonly int JAPPOST 		= 612;
		public static readonly int AUSPOST 		= 613;
		public static readonly int UPU_FICS_POSTAL = 614;
		public static readonly int USPS_4CB = 615;
		public static readonly int NETHERLANDS_KIX_CODE = 616;
		public static readonly int POSTNET_CHK 	= 617;
		public static readonly int PLANET_CHK 	= 618;
		public static readonly int K35 			= 625;
		/// <summary>
		/// Another jump, from K35 at 625 to COMPOSITE at 689, after which blocks again step by 16
		/// up to GRID_MATRIX at 865.
		/// </summary>
		public static readonly int COMPOSITE 	= 689;
		public static readonly int COMPOSITE_LEN_MIN = 690;
		public static readonly int COMPOSITE_LEN_MAX = 691;
		public static readonly int PDF417 		= 705;
		public static readonly int PDF417_LEN_MIN = 706;
		public static readonly int PDF417_LEN_MAX = 707;
		public static readonly int MICROPDF417 	= 721;
		public static readonly int MICROPDF417_LEN_MIN = 722;
		public static readonly int MICROPDF417_LEN_MAX = 723;
		public static readonly int MAXICODE 		= 737;
		public static readonly int MAXICODE_LEN_MIN = 738;
		public static readonly int MAXICODE_LEN_MAX = 739;
		public static readonly int AZTECCODE		= 753;
		public static readonly int AZTECCODE_LEN_MIN = 754;
		public static readonly int AZTECCODE_LEN_MAX = 755;
		public static readonly int AZTECCODE_INVERSE = 756;
		public static readonly int CODEBLOCKF 		= 769;
		public static readonly int CODEBLOCKF_LEN_MIN = 770;
		public static readonly int CODEBLOCKF_LEN_MAX = 771;
		public static readonly int TELEPEN = 785;
		public static readonly int TELEPEN_LEN_MIN = 786;
		public static readonly int TELEPEN_LEN_MAX = 787;
		public static readonly int TELEPEN_OLDSTYLE 	= 788;
		/// <summary>
		/// FACTORY_DEFAULT, CODE_CHARSET, OCR and XMIT_CODE_ID are named as general settings yet
		/// are numbered in the same 16-step blocks as the symbologies.
		/// </summary>
		public static readonly int FACTORY_DEFAULT 	= 801;
		public static readonly int CODE_CHARSET 		= 802;
		public static readonly int OCR 		= 817; 
		public static readonly int OCR_TEMPLATE 		= 818;
		public static readonly int COMPOSITE_CC_C 	= 833;
		public static readonly int COMPOSITE_CC_AB 	= 834;
		public static readonly int COMPOSITE_TLC_39 	= 835;
		public static readonly int COMPOSITE_UPCEAN 	= 836;
		public static readonly int XMIT_CODE_ID 		= 849;
		public static readonly int GRID_MATRIX 		= 865;

        /// <summary>
        /// Keys repeat the field names, so a string such as "UPCA_CHK" can be turned into its code
        /// at run time, and the second tuple item is 0 in all six entries. This initializer must
        /// stay below the fields it reads, because static initializers run in textual order and,
        /// with readonly rather than const fields, moving it above them would store 0 for every
        /// code. A duplicate key would make the initializer throw, which fails the whole type's
        /// static initialization.
        /// </summary>
        public static Dictionary<string, Tuple<int, int>> paramsDic = new Dictionary<string, Tuple<int, int>>
        {
            { "UPCA_CHK", new Tuple<int, int>(UPCA_CHK,0) },
            { "UPCE_CHK", new Tuple<int, int>(UPCE_CHK,0) },
            { "UPCE1_CHK", new Tuple<int, int>(UPCE1_CHK,0) },
            { "UPCA_PREAM", new Tuple<int, int>(UPCA_PREAM,0) },
            { "UPCE_PREAM", new Tuple<int, int>(UPCE_PREAM,0) },
            { "UPCE1_PREAM", new Tuple<int, int>(UPCE1_PREAM,0) } 
        };
    }
}
