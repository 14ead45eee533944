/*
 * Holds a fixed table of 45 exit-level rows. The private constructor builds them as
 * ExitLevelDatasRow objects from string literals, and the table is exposed through one instance
 * created on first use. Callers reach a row either by a rowIds value or by a name. Both routes end
 * at the enum's integer value, which is used as a position in Rows. That only works because the
 * rowIds members, the rowNames entries and the Rows.Add calls all run in the same order, XID0
 * through XID44, so adding, removing or reordering a row means changing all three together.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Google2u {
    /// <summary>
    /// Sealed, with only a private constructor, so the object built by NestedExitLevelDatas is the
    /// one reached through Instance. The GetGenRow overloads return rows typed as IGoogle2uRow,
    /// while GetRow returns the concrete ExitLevelDatasRow.
    /// </summary>
    public sealed class ExitLevelDatas : IGoogle2uDB {

        /// <summary>
        /// Member order carries meaning: each member's implicit value, XID0 = 0 up to XID44 = 44,
        /// is used directly as an index into Rows. A new member must be appended at the end
        /// together with a matching Rows.Add. Inserting one in the middle would shift every later
        /// lookup onto the wrong row.
        /// </summary>
        public enum rowIds {
            XID0,
            XID1,
            XID2,
            XID3,
            XID4,
            XID5,
            XID6,
            XID7,
            XID8,
            XID9,
            XID10,
            XID11,
            XID12,
            XID13,
            XID14,
            XID15,
            XID16,
            XID17,
            XID18,
            XID19,
            XID20,
            XID21,
            XID22,
            XID23,
            XID24,
            XID25,
            XID26,
            XID27,
            XID28,
            XID29,
            XID30,
            XID31,
            XID32,
            XID33,
            XID34,
            XID35,
            XID36,
            XID37,
            XID38,
            XID39,
            XID40,
            XID41,
            XID42,
            XID43,
            XID44,
        }

        /// <summary>
        /// Entry i spells the name of rowIds member i, in the same order as the enum and the
        /// Rows.Add calls. It is a public array on the instance, so a change made through Instance
        /// is seen by every other user of it.
        /// </summary>
        public string[] rowNames = new string[] { 
            "XID0",
            "XID1",
            "XID2",
            "XID3",
            "XID4",
            "XID5",
            "XID6",
            "XID7",
            "XID8",
            "XID9",
            "XID10",
            "XID11",
            "XID12",
            "XID13",
            "XID14",
            "XID15",
            "XID16",
            "XID17",
            "XID18",
            "XID19",
            "XID20",
            "XID21",
            "XID22",
            "XID23",
            "XID24",
            "XID25",
            "XID26",
            "XID27",
            "XID28",
            "XID29",
            "XID30",
            "XID31",
            "XID32",
            "XID33",
            "XID34",
            "XID35",
            "XID36",
            "XID37",
            "XID38",
            "XID39",
            "XID40",
            "XID41",
            "XID42",
            "XID43",
            "XID44",
        };

        /// <summary>
        /// Contains all rows defined in the db table
        /// </summary>
        ///<remarks>
        /// key: UID (unique ID defined in the DB as XID
        /// value: A ExitLevelDatasRow object that contains all the data for a row.
        /// </remarks>
        public List<ExitLevelDatasRow> Rows = new List<ExitLevelDatasRow>();

        /// <summary>
        /// Fills Rows in rowIds order, so after construction Rows[n] is the row whose first
        /// argument is "XIDn". The list is read by position and never searched for a matching ID.
        /// This runs once, when NestedExitLevelDatas initializes its static field.
        /// </summary>
        private ExitLevelDatas()
        {
			// Every row passes thirteen string literals in one fixed positional order. They are:
			// the XID name, the same number as text, a single word such as Default, Desert or
			// None, and a multi-line layout string whose lines are separated by \n. Further text,
			// flag and number values follow. Converting these strings is left to the
			// ExitLevelDatasRow constructor.
			Rows.Add( new ExitLevelDatasRow("XID0","0","Default",".█.█‡█.█.\n████†████\n.█.█†█.█.\n████†████\n¤....………~\n█████████","","","","","FALSE","FALSE","0","","") );
			Rows.Add( new ExitLevelDatasRow("XID1","1","Default","████‡████\n████†████\n████†████\n████†████\n¤....………~\n█████████","","","","","FALSE","FALSE","0","","") );
			// Layout strings differ from row to row in how many lines they hold and how long each
			// line is, so nothing here fixes a grid size; XID2 has ten lines while XID1 has six.
			Rows.Add( new ExitLevelDatasRow("XID2","2","Tutorial","█████████‡█████████\n█████████†█████████\n█████████†█████████\n█████████†█████████\n█████████†█████████\n█████████†█████████\n█████████†█████████\n█████████†█████████\n¤.........…~…………………\n███████████████████","","Xid2","","","FALSE","FALSE","0","","") );
			Rows.Add( new ExitLevelDatasRow("XID3","3","Desert","███████████†███████████\n███████████†███████████\n███████████†███████████\n███████████†███████████\n███████████†███████████\n███████████†███████████\n███████████‡███████████\n███████████†███████████\n¤...........…~………………………\n███████████████████████","","SateliteDishDesert","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID4","4","Desert","███████████†████████████\n███████████†████████████\n███████████†████████████\n██████â.███†████████████\n██████â████†████████████\n██████.███†††█.█████â.██\n██████â████‡██â.âââ.ââ██\n¤............███â.██████\n███████.█.█...â.â███████\n██████.â█â.â.███████████\n███████.ââ█..~…………………………\n█████████.██████████████\n█████████âââââââââ.█████\n█.ââââââââ██████████████\n████████████████████████","","SimpleDesert","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID5","5","Desert","███████‡███████\n███████†███████\n¤.......███████\n███████…███████\n███████…~………………\n███████████████","","DesertBase","","","FALSE","FALSE","2","","") );
			// XID6 is the first row whose fifth value is non-empty. Rows that leave a value unset
			// pass "" rather than null.
			Rows.Add( new ExitLevelDatasRow("XID6","6","Forest","███████‡███████\n███████†███████\n¤.......███████\n███████…███████\n███████…~………………\n███████████████","Wild Forest","Observatory","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID7","7","Forest","███████‡██████████\n███████†██████████\n¤.......~………………………\n██████████████████\n██████████████████\n██████████████████\n██████████████████","Wild Forest","WildForest","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID8","8","Space","███████‡███████\n██††††††███████\n██†████†███████\n¤.......███████\n███████…███████\n███████…~………………\n███████████████","","Xid8","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID9","9","Space","███████‡███████\n████††††███████\n████†██†███████\n¤.......………~………\n███████…██…████\n███████…………████\n███████████████","","Xid9","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID10","10","None","██████████████‡███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n¤..............…~…………………………………\n██████████████████████████████","","","","","FALSE","FALSE","0","","") );
			Rows.Add( new ExitLevelDatasRow("XID11","11","None","██████████████‡██████████████\n██...█...█...█†█...█...█...██\n██.█...█...█..†..█...█...█.██\n██...█...█...█†█...█...█...██\n███.██████████†██████████.███\n██...█...█...█†█...█...█...██\n██.█...█...█.█†█.█...█...█.██\n██...█...█...█†█...█...█...██\n███████████.██†██.███████████\n██...█...█...█†█...█...█...██\n██.█...█...█.█†█.█...█...█.██\n██...█...█...█†█...█...█...██\n███†██████████†██████████…███\n¤..............…………………………………~\n█████████████████████████████","","","","","FALSE","FALSE","0","","") );
			Rows.Add( new ExitLevelDatasRow("XID12","12","None","██████████████‡███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n██████████████†███████████████\n¤..............……………………………………~\n██████████████████████████████","","","","","FALSE","FALSE","0","","") );
			Rows.Add( new ExitLevelDatasRow("XID13","13","LavaRift","████‡██████████\n████††††███████\n███████†███████\n¤.......██…………~\n███████…██…████\n███████…………████\n███████████████","lava riff","LavaRiftExit2","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID14","14","None","██████‡███████\n███.......████\n███.█.█.█.████\n¤.....█...………~\n███.█.█.█.████\n███.......████\n██████████████","","","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID15","15","None","██████‡███████\n███...†...████\n███.█.█.█.████\n¤...█...█.████\n███.█.█.█.████\n███...†...………~\n██████████████","","","","","FALSE","FALSE","2","","") );
			// The eleventh value varies between rows. It is "0" on XID0 to XID2, XID10 to XID12
			// and XID39, "1" here and on XID23, and "2" on the remaining rows.
			Rows.Add( new ExitLevelDatasRow("XID16","16","Volcano","███‡██████████\n███.......████\n███.█████.████\n¤...█████.………~\n███.█████.████\n███.......████\n██████████████","Volcano","VolcanoAll","","","FALSE","FALSE","1","","") );
			// XID17 to XID20 all pass "ChinaExits" as the sixth value, and XID28 and XID29 both
			// pass "Fields2Exit", so that value is not unique. None of the lookup methods here use
			// it; only the position in Rows identifies a row.
			Rows.Add( new ExitLevelDatasRow("XID17","17","China","██████‡███████\n███.......████\n███.█████.████\n███.......████\n¤...█.█.█.████\n███.......████\n███.█████.████\n███.......~………\n██████████████","","ChinaExits","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID18","18","China","██████‡███████\n███.......████\n███.█████.████\n███.█.....████\n¤...█████.████\n███.....█.████\n███.█████.████\n███.......~………\n██████████████","","ChinaExits","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID19","19","China","██████‡███████\n███.......████\n███.██†██.████\n███.█...█.████\n¤...█████.████\n███.█...█.████\n███.██†██.████\n███.......~………\n██████████████","","ChinaExits","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID20","20","China","██████‡███████\n███.......████\n███.██†██.████\n█████...██████\n¤.......~……………\n█████...██████\n███.██†██.████\n███.......████\n██████████████\n██████████████","","ChinaExits","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID21","21","None","██████‡███████\n███.......████\n███.█████.████\n███.█...█.████\n¤.......█.████\n█████...█.████\n███.█████.████\n███.......………~\n██████████████\n██████████████","","","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID22","22","None","██████‡███████\n███.......████\n███.█████.████\n███.█...█.████\n¤...█.█.█.████\n███.█...█.████\n███.█████.████\n███.......………~\n██████████████\n██████████████","","","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID23","23","ForestOnFire","██████‡███████\n¤.........████\n███.█.█.█.████\n███.......………~\n██████████████","Forest On Fire","ForestOnFireExit1","","","FALSE","FALSE","1","","") );
			Rows.Add( new ExitLevelDatasRow("XID24","24","LavaRift","███████‡███████\n████††††███████\n████†██████████\n¤....………………………~\n███████████████","lava riff","LavaRiftExit","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID25","25","Fields","███████‡█████████\n███....#....█████\n████.█████.██████\n████.█████.██████\n¤..........……………~\n█████████████████","Fields","XID25","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID26","26","Fields","███████‡██████████\n███████†████…………██\n¤....#†††███…██…██\n████…███████…██……~\n████…███████…█████\n████………………………█████\n██████████████████","Fields","XID26","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID27","27","Fields2","████████████‡██\n███.......██†██\n███.█.█.█.██†██\n███.█.█.█.██†██\n███.......†††██\n████.██████████\n¤....……████████ \n██████…████████ \n██████……………………~ \n███████████████","Fields2","Fields2Exit2","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID28","28","Fields2","████████████‡█\n████████████†█\n██.█.█.█.█...█\n██.█.█.█.█.█…█\n██.........……█\n¤..█.█.█.█.█…█\n██████████………~\n██████████████\n██████████████","Fields2","Fields2Exit","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID29","29","None","█████████████████‡█\n██..............█†█\n██....#.███#.██.█†█\n██....█████.███.█†█\n██....█...#.██..#†█\n██....█………….███…███\n¤.....█...#.██….#…~\n███████████████████","","Fields2Exit","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID30","30","None","███████████████‡██\n██..............██\n██..######██###.██\n██........██....██\n██######.#██.###██\n██........██....██\n██.##.####██###.…~\n██........██....██\n██#####..#██.###██\n¤.........██....██\n██████████████████","","","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID31","31","None","██████‡████████\n¤............██\n███████████..██\n█..#.#█..#█..#~\n██....█████..██\n███..........██\n███████████████","","","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID32","32","None","████████‡█████████\n¤................█\n█.#.#█.#█.#█.#█.#█\n█.#.#█.#█.#█.#█.#█\n█.#.#█.#█.#█.#█.#█\n█.#.#█.#█.#█.#█.#~\n█................█\n██████████████████","","","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID33","33","None","███████████‡███\n███...█.█...███\n███.█.███.█.███\n██..........……~\n¤..███.█.██████\n████.█...█†████\n███████████████","","","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID34","34","None","███████‡███████\n███.....…………███\n¤...███████………~\n█████.███.█████\n███████████████","","","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID35","35","None","███████‡███████\n███.....…………███\n█....█████…………█\n¤.███████████…~\n███████████████","","","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID36","36","ForestOnFire","███████‡███████\n███.....…………███\n███.███████…███\n¤...███████………~\n███████████████","Forest On Fire","ForestOnFireExit2","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID37","37","Volcano","███████‡███████\n███████†███████\n███.....…………███\n███.███████…███\n███...███………███\n█████.███…█████\n¤.....███……………~\n███████████████","","","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID38","38","None","████████████‡█\n¤............█\n████████████…█\n..#..##...██…█\n█...#.##..██…█\n█.##..##..██…█\n█████████.██…~\n█████████.████","","","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID39","39","Brotaru","██████████████████████████████\n██████████████████████████████\n██████████████████████████████\n██████████████████████████████\n██████████████████████████████\n██████████████████████████████\n██████████████████████████████\n██████████████████████████████\n██████████████████████████████\n██████████████████████████████\n██████████████████████████████\n██████████████████████████████\n██████████████████████████████\n██████████████████████████████\n¤..............……………………………………~\n██████████████‡███████████████","","BrotaruExit1","","","FALSE","FALSE","0","","") );
			Rows.Add( new ExitLevelDatasRow("XID40","40","IceCave","█████████‡██████████\n█████████†██████████\n█████████†██████████\n█████████†██████████\n█████████†██████████\n¤.........~………………………  \n████████████████████","IceCave","IceCaveExit1","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID41","41","IceCave","███████‡███████\n███████†███████\n██████...██████\n█████.....█████\n¤.........~…………\n█████.....█████\n██████...██████\n███████████████","IceCave","IceCaveExit2","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID42","42","SnowForest","█████████‡██████████\n█████████†██████████\n█████████†██████████\n█████████†██████████\n█████████†██████████\n¤.........~………………………  \n████████████████████","SnowForest","SnowForestExit","","","FALSE","FALSE","2","","") );
			Rows.Add( new ExitLevelDatasRow("XID43","43","Floe","█████████‡██████████\n█████████†██████████\n█████████†██████████\n█████████†██████████\n█████████†██████████\n¤.........~………………………  \n████████████████████","Floe","FlowExit","","","FALSE","FALSE","2","","") );
			// The last Add must be XID44 so the list holds exactly 45 entries, one per rowIds
			// member. Skipping or duplicating an Add anywhere above would put Rows[n] out of step
			// with rowIds for every later n.
			Rows.Add( new ExitLevelDatasRow("XID44","44","IceCliffs","█████████‡██████████\n█████████†██████████\n█████████†██████████\n█████████†██████████\n█████████†██████████\n¤.........~………………………  \n████████████████████","IceCliffs","IceCliffsExit","","","FALSE","FALSE","2","","") );
        }

        /// <summary>
        /// Reads the nested holder's static field. The first access to Instance therefore runs the
        /// private constructor and builds all 45 rows, and later accesses return that same object.
        /// </summary>
        public static ExitLevelDatas Instance {
            get {
                return NestedExitLevelDatas.instance;
            }
        }

        /// <summary>
        /// Converts the name with Enum.Parse, which matches member names case-sensitively and also
        /// accepts numeric text. The enum's integer value is then used as a list index, so "XID3"
        /// and "3" both return Rows[3]. An unknown name such as "xid3" makes Enum.Parse throw an
        /// ArgumentException, which is logged and turned into a null result.
        /// </summary>
        public IGoogle2uRow GetGenRow(string in_RowString) {

            IGoogle2uRow ret = null;
            try {
                ret = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch (ArgumentException) {
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }

            return ret;
        }

        /// <summary>
        /// Skips parsing and indexes Rows with the enum's integer value, so rowIds.XID7 yields
        /// Rows[7], returned as IGoogle2uRow.
        /// </summary>
        public IGoogle2uRow GetGenRow(rowIds in_RowID) {
            IGoogle2uRow ret = null;

            try
            {
                ret = Rows[(int)in_RowID];
            }
            catch (KeyNotFoundException e)
            {
                Debug.LogError(in_RowID + " not found: " + e.Message);
            }

            return ret;
        }

        /// <summary>
        /// The same positional lookup as the rowIds overload of GetGenRow, but it returns the
        /// concrete ExitLevelDatasRow so callers can reach its members without a cast.
        /// </summary>
        public ExitLevelDatasRow GetRow(rowIds in_RowID)
        {
            ExitLevelDatasRow ret = null;

            try
            {
                ret = Rows[(int)in_RowID];
            }
            catch (KeyNotFoundException e)
            {
                Debug.LogError(in_RowID + " not found: " + e.Message);
            }

            return ret;
        }

        /// <summary>
        /// Follows the same parsing path as GetGenRow(string), including numeric names and the
        /// logged null result for names that are not enum members, but the result is typed as
        /// ExitLevelDatasRow.
        /// </summary>
        public ExitLevelDatasRow GetRow(string in_RowString) {
            ExitLevelDatasRow ret = null;

            try {
                ret = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
            }
            catch (ArgumentException) {
                // The exception is swallowed here, so callers must check the result for null; this
                // log line is the only report of a bad name.
                Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
            }

            return ret;
        }

        /// <summary>
        /// Holds the single instance. The empty static constructor keeps the runtime from
        /// initializing the field ahead of time, so construction waits until Instance is first
        /// read.
        /// </summary>
        class NestedExitLevelDatas {
            static NestedExitLevelDatas() {
            }

            /// <summary>
            /// Marked readonly, so the reference is set once during type initialization and never
            /// replaced.
            /// </summary>
            internal static readonly ExitLevelDatas instance = new ExitLevelDatas();
        }

    }

}
