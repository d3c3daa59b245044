/*
 * Exposes localization terms as static string properties, so callers read text through
 * compile-time names instead of raw key strings. Each getter passes a literal key of the form
 * "Category/Name" to ScriptLocalization.Get and returns whatever that call gives. No value is
 * stored, no fields are shared and no call order is required. The nested class name matches the
 * key's category prefix, DlcHeretek or DungeonModifier, and each property name matches the text
 * after the slash. Keys sit in ordinal string order within each class, so numbered suffixes do not
 * run in numeric order.
 */
namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        public static partial class DlcHeretek
        {
            /// <summary>
            /// DlcHeretek/ is the category prefix of every key in this class, so the property
            /// X3_Fail reads the term DlcHeretek/X3_Fail. Every getter here passes the same
            /// trailing arguments, true, 0, true, false, null, null. Any difference in result
            /// between two properties therefore comes only from the key string each one hands to
            /// Get.
            /// </summary>
            public static string X3_Fail { get { return ScriptLocalization.Get("DlcHeretek/X3_Fail", true, 0, true, false, null, null); } }

            /// <summary>
            /// The number is part of the key text, not a parameter. To read the third Lose entry, a
            /// caller names X3_Lose_3 or passes "DlcHeretek/X3_Lose_3" to Get directly. There is no
            /// arithmetic on the suffix anywhere in these getters.
            /// </summary>
            public static string X3_Lose_1 { get { return ScriptLocalization.Get("DlcHeretek/X3_Lose_1", true, 0, true, false, null, null); } }

            public static string X3_Lose_2 { get { return ScriptLocalization.Get("DlcHeretek/X3_Lose_2", true, 0, true, false, null, null); } }

            public static string X3_Lose_3 { get { return ScriptLocalization.Get("DlcHeretek/X3_Lose_3", true, 0, true, false, null, null); } }

            public static string X3_Lose_4 { get { return ScriptLocalization.Get("DlcHeretek/X3_Lose_4", true, 0, true, false, null, null); } }

            /// <summary>
            /// X3_Map_1 through X3_Map_5 follow the same numbered scheme. Each getter calls Get on
            /// every read, so reading X3_Map_2 twice makes two lookups. A caller that keeps the
            /// returned string keeps the text Get produced at that moment, not a live value.
            /// </summary>
            public static string X3_Map_1 { get { return ScriptLocalization.Get("DlcHeretek/X3_Map_1", true, 0, true, false, null, null); } }

            public static string X3_Map_2 { get { return ScriptLocalization.Get("DlcHeretek/X3_Map_2", true, 0, true, false, null, null); } }

            public static string X3_Map_3 { get { return ScriptLocalization.Get("DlcHeretek/X3_Map_3", true, 0, true, false, null, null); } }

            public static string X3_Map_4 { get { return ScriptLocalization.Get("DlcHeretek/X3_Map_4", true, 0, true, false, null, null); } }

            public static string X3_Map_5 { get { return ScriptLocalization.Get("DlcHeretek/X3_Map_5", true, 0, true, false, null, null); } }

            /// <summary>
            /// X3_Name is a single term outside any numbered run. Name sorts after Map and before
            /// Objective because 'N' falls between 'M' and 'O' in ordinal order.
            /// </summary>
            public static string X3_Name { get { return ScriptLocalization.Get("DlcHeretek/X3_Name", true, 0, true, false, null, null); } }

            /// <summary>
            /// Get receives the literal string, which is not derived from the property name.
            /// Renaming X3_Objective_1 in code leaves the looked-up key unchanged; only editing the
            /// string inside the getter changes which term is read.
            /// </summary>
            public static string X3_Objective_1 { get { return ScriptLocalization.Get("DlcHeretek/X3_Objective_1", true, 0, true, false, null, null); } }

            /// <summary>
            /// X3_Start_1 to X3_Start_5 are five terms of the same shape. X4 also has five Start
            /// entries while X5 has seven, so code that walks the start texts cannot use one count
            /// for all three groups.
            /// </summary>
            public static string X3_Start_1 { get { return ScriptLocalization.Get("DlcHeretek/X3_Start_1", true, 0, true, false, null, null); } }

            public static string X3_Start_2 { get { return ScriptLocalization.Get("DlcHeretek/X3_Start_2", true, 0, true, false, null, null); } }

            public static string X3_Start_3 { get { return ScriptLocalization.Get("DlcHeretek/X3_Start_3", true, 0, true, false, null, null); } }

            public static string X3_Start_4 { get { return ScriptLocalization.Get("DlcHeretek/X3_Start_4", true, 0, true, false, null, null); } }

            public static string X3_Start_5 { get { return ScriptLocalization.Get("DlcHeretek/X3_Start_5", true, 0, true, false, null, null); } }

            /// <summary>
            /// X3_Success sits between X3_Start_5 and X3_Win_1 because "Su" sorts after "St" and
            /// before "W". The placement only affects where to look; it has no effect on behaviour.
            /// </summary>
            public static string X3_Success { get { return ScriptLocalization.Get("DlcHeretek/X3_Success", true, 0, true, false, null, null); } }

            /// <summary>
            /// The X3_Win run has seventeen entries, numbered 1 to 17, in string order: X3_Win_1,
            /// then X3_Win_10 to X3_Win_17, then X3_Win_2 to X3_Win_9. For example, X3_Win_12 comes
            /// before X3_Win_2 because the character '1' sorts before '2'. To keep this order, a
            /// new X3_Win_18 would go after X3_Win_17 and before X3_Win_2.
            /// </summary>
            public static string X3_Win_1 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_1", true, 0, true, false, null, null); } }

            public static string X3_Win_10 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_10", true, 0, true, false, null, null); } }

            public static string X3_Win_11 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_11", true, 0, true, false, null, null); } }

            public static string X3_Win_12 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_12", true, 0, true, false, null, null); } }

            public static string X3_Win_13 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_13", true, 0, true, false, null, null); } }

            public static string X3_Win_14 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_14", true, 0, true, false, null, null); } }

            public static string X3_Win_15 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_15", true, 0, true, false, null, null); } }

            public static string X3_Win_16 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_16", true, 0, true, false, null, null); } }

            public static string X3_Win_17 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_17", true, 0, true, false, null, null); } }

            /// <summary>
            /// Here the run resumes at 2 and continues to 9. With 1 and 10 to 17 above, that makes
            /// seventeen keys with no gaps in the numbering.
            /// </summary>
            public static string X3_Win_2 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_2", true, 0, true, false, null, null); } }

            public static string X3_Win_3 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_3", true, 0, true, false, null, null); } }

            public static string X3_Win_4 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_4", true, 0, true, false, null, null); } }

            public static string X3_Win_5 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_5", true, 0, true, false, null, null); } }

            public static string X3_Win_6 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_6", true, 0, true, false, null, null); } }

            public static string X3_Win_7 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_7", true, 0, true, false, null, null); } }

            public static string X3_Win_8 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_8", true, 0, true, false, null, null); } }

            /// <summary>
            /// X3_Win_9 is the last X3 key in this class. The next property starts the X4 group,
            /// which opens with a Description key; the X3 properties here have no such key.
            /// </summary>
            public static string X3_Win_9 { get { return ScriptLocalization.Get("DlcHeretek/X3_Win_9", true, 0, true, false, null, null); } }

            /// <summary>
            /// X4 keys use the same DlcHeretek/ prefix. Description comes before the Evt keys
            /// because 'D' sorts before 'E', and the Evt keys come before Fail for the same reason.
            /// </summary>
            public static string X4_Description { get { return ScriptLocalization.Get("DlcHeretek/X4_Description", true, 0, true, false, null, null); } }

            /// <summary>
            /// Each Evt block is laid out by number. Dia_1 opens with Desc_1, followed by Opt_n
            /// entries, and each option has a _Desc key and a _Name key. Later Dia numbers hold
            /// only Desc_n lines, and the block closes with Evt_n_Name. For X4_Evt_1 that gives
            /// Dia_1 with three options, Dia_2 with three lines, Dia_3 with four lines and Dia_4
            /// with three lines.
            /// </summary>
            public static string X4_Evt_1_Dia_1_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_1_Desc_1", true, 0, true, false, null, null); } }

            /// <summary>
            /// Each option's _Desc key is listed before its _Name key only because 'D' sorts before
            /// 'N'. The two are fetched by separate Get calls, so showing both the name and the
            /// description of one option costs two lookups.
            /// </summary>
            public static string X4_Evt_1_Dia_1_Opt_1_Desc { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_1_Opt_1_Desc", true, 0, true, false, null, null); } }

            public static string X4_Evt_1_Dia_1_Opt_1_Name { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_1_Opt_1_Name", true, 0, true, false, null, null); } }

            public static string X4_Evt_1_Dia_1_Opt_2_Desc { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_1_Opt_2_Desc", true, 0, true, false, null, null); } }

            public static string X4_Evt_1_Dia_1_Opt_2_Name { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_1_Opt_2_Name", true, 0, true, false, null, null); } }

            public static string X4_Evt_1_Dia_1_Opt_3_Desc { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_1_Opt_3_Desc", true, 0, true, false, null, null); } }

            public static string X4_Evt_1_Dia_1_Opt_3_Name { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_1_Opt_3_Name", true, 0, true, false, null, null); } }

            /// <summary>
            /// Dia_2 of X4_Evt_1 holds three lines, Desc_1 to Desc_3, and no Opt keys. Desc
            /// numbering restarts at 1 in each Dia, so Desc_1 names a different term under every
            /// Dia number.
            /// </summary>
            public static string X4_Evt_1_Dia_2_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_2_Desc_1", true, 0, true, false, null, null); } }

            public static string X4_Evt_1_Dia_2_Desc_2 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_2_Desc_2", true, 0, true, false, null, null); } }

            public static string X4_Evt_1_Dia_2_Desc_3 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_2_Desc_3", true, 0, true, false, null, null); } }

            /// <summary>
            /// Dia_3 of X4_Evt_1 is its longest part, with four lines from Desc_1 to Desc_4.
            /// </summary>
            public static string X4_Evt_1_Dia_3_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_3_Desc_1", true, 0, true, false, null, null); } }

            public static string X4_Evt_1_Dia_3_Desc_2 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_3_Desc_2", true, 0, true, false, null, null); } }

            public static string X4_Evt_1_Dia_3_Desc_3 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_3_Desc_3", true, 0, true, false, null, null); } }

            public static string X4_Evt_1_Dia_3_Desc_4 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_3_Desc_4", true, 0, true, false, null, null); } }

            /// <summary>
            /// Dia_4 appears only in X4_Evt_1 and X4_Evt_2 among these keys. X4_Evt_3 and both X5
            /// events stop at Dia_3.
            /// </summary>
            public static string X4_Evt_1_Dia_4_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_4_Desc_1", true, 0, true, false, null, null); } }

            public static string X4_Evt_1_Dia_4_Desc_2 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_4_Desc_2", true, 0, true, false, null, null); } }

            public static string X4_Evt_1_Dia_4_Desc_3 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Dia_4_Desc_3", true, 0, true, false, null, null); } }

            /// <summary>
            /// Each event's Name key follows all of its Dia keys, since "Evt_1_N" sorts after
            /// "Evt_1_D". So Name closes each Evt block rather than opening it.
            /// </summary>
            public static string X4_Evt_1_Name { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_1_Name", true, 0, true, false, null, null); } }

            /// <summary>
            /// X4_Evt_2 repeats the layout with three options in Dia_1, but it has only two lines
            /// in each of Dia_2, Dia_3 and Dia_4. Line counts therefore vary by event and by Dia,
            /// even within one group.
            /// </summary>
            public static string X4_Evt_2_Dia_1_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_2_Dia_1_Desc_1", true, 0, true, false, null, null); } }

            public static string X4_Evt_2_Dia_1_Opt_1_Desc { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_2_Dia_1_Opt_1_Desc", true, 0, true, false, null, null); } }

            public static string X4_Evt_2_Dia_1_Opt_1_Name { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_2_Dia_1_Opt_1_Name", true, 0, true, false, null, null); } }

            public static string X4_Evt_2_Dia_1_Opt_2_Desc { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_2_Dia_1_Opt_2_Desc", true, 0, true, false, null, null); } }

            public static string X4_Evt_2_Dia_1_Opt_2_Name { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_2_Dia_1_Opt_2_Name", true, 0, true, false, null, null); } }

            public static string X4_Evt_2_Dia_1_Opt_3_Desc { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_2_Dia_1_Opt_3_Desc", true, 0, true, false, null, null); } }

            public static string X4_Evt_2_Dia_1_Opt_3_Name { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_2_Dia_1_Opt_3_Name", true, 0, true, false, null, null); } }

            /// <summary>
            /// The two-line Dia_2 here, set against the three-line Dia_2 of X4_Evt_1, shows that
            /// the Desc count for a given Dia number cannot be carried from one event to another.
            /// </summary>
            public static string X4_Evt_2_Dia_2_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_2_Dia_2_Desc_1", true, 0, true, false, null, null); } }

            public static string X4_Evt_2_Dia_2_Desc_2 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_2_Dia_2_Desc_2", true, 0, true, false, null, null); } }

            public static string X4_Evt_2_Dia_3_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_2_Dia_3_Desc_1", true, 0, true, false, null, null); } }

            public static string X4_Evt_2_Dia_3_Desc_2 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_2_Dia_3_Desc_2", true, 0, true, false, null, null); } }

            public static string X4_Evt_2_Dia_4_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_2_Dia_4_Desc_1", true, 0, true, false, null, null); } }

            public static string X4_Evt_2_Dia_4_Desc_2 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_2_Dia_4_Desc_2", true, 0, true, false, null, null); } }

            /// <summary>
            /// X4_Evt_2_Name closes the second X4 event; the third event's keys follow with the
            /// same Evt_3 prefix.
            /// </summary>
            public static string X4_Evt_2_Name { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_2_Name", true, 0, true, false, null, null); } }

            /// <summary>
            /// X4_Evt_3 offers two options in Dia_1, Opt_1 and Opt_2, each again with a _Desc and a
            /// _Name key. It then has three lines in Dia_2 and four in Dia_3.
            /// </summary>
            public static string X4_Evt_3_Dia_1_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_3_Dia_1_Desc_1", true, 0, true, false, null, null); } }

            public static string X4_Evt_3_Dia_1_Opt_1_Desc { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_3_Dia_1_Opt_1_Desc", true, 0, true, false, null, null); } }

            public static string X4_Evt_3_Dia_1_Opt_1_Name { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_3_Dia_1_Opt_1_Name", true, 0, true, false, null, null); } }

            public static string X4_Evt_3_Dia_1_Opt_2_Desc { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_3_Dia_1_Opt_2_Desc", true, 0, true, false, null, null); } }

            public static string X4_Evt_3_Dia_1_Opt_2_Name { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_3_Dia_1_Opt_2_Name", true, 0, true, false, null, null); } }

            public static string X4_Evt_3_Dia_2_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_3_Dia_2_Desc_1", true, 0, true, false, null, null); } }

            public static string X4_Evt_3_Dia_2_Desc_2 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_3_Dia_2_Desc_2", true, 0, true, false, null, null); } }

            public static string X4_Evt_3_Dia_2_Desc_3 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_3_Dia_2_Desc_3", true, 0, true, false, null, null); } }

            public static string X4_Evt_3_Dia_3_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_3_Dia_3_Desc_1", true, 0, true, false, null, null); } }

            public static string X4_Evt_3_Dia_3_Desc_2 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_3_Dia_3_Desc_2", true, 0, true, false, null, null); } }

            public static string X4_Evt_3_Dia_3_Desc_3 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_3_Dia_3_Desc_3", true, 0, true, false, null, null); } }

            public static string X4_Evt_3_Dia_3_Desc_4 { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_3_Dia_3_Desc_4", true, 0, true, false, null, null); } }

            /// <summary>
            /// X4 has three events, numbered 1 to 3. X4_Fail follows them because 'F' sorts after
            /// 'E'.
            /// </summary>
            public static string X4_Evt_3_Name { get { return ScriptLocalization.Get("DlcHeretek/X4_Evt_3_Name", true, 0, true, false, null, null); } }

            /// <summary>
            /// The X4 run from Fail to Win has the same key order as X3, but the counts differ. X4
            /// has three Lose entries against four, four Map entries against five, and nine Win
            /// entries against seventeen.
            /// </summary>
            public static string X4_Fail { get { return ScriptLocalization.Get("DlcHeretek/X4_Fail", true, 0, true, false, null, null); } }

            public static string X4_Lose_1 { get { return ScriptLocalization.Get("DlcHeretek/X4_Lose_1", true, 0, true, false, null, null); } }

            public static string X4_Lose_2 { get { return ScriptLocalization.Get("DlcHeretek/X4_Lose_2", true, 0, true, false, null, null); } }

            public static string X4_Lose_3 { get { return ScriptLocalization.Get("DlcHeretek/X4_Lose_3", true, 0, true, false, null, null); } }

            /// <summary>
            /// X4_Map_1 to X4_Map_4 are four terms. That is one fewer than X3_Map and half the
            /// eight in X5_Map.
            /// </summary>
            public static string X4_Map_1 { get { return ScriptLocalization.Get("DlcHeretek/X4_Map_1", true, 0, true, false, null, null); } }

            public static string X4_Map_2 { get { return ScriptLocalization.Get("DlcHeretek/X4_Map_2", true, 0, true, false, null, null); } }

            public static string X4_Map_3 { get { return ScriptLocalization.Get("DlcHeretek/X4_Map_3", true, 0, true, false, null, null); } }

            public static string X4_Map_4 { get { return ScriptLocalization.Get("DlcHeretek/X4_Map_4", true, 0, true, false, null, null); } }

            /// <summary>
            /// X4_Name and X4_Objective_1 are single terms. Objective carries a _1 suffix in all
            /// three groups even though each group lists only that one Objective key.
            /// </summary>
            public static string X4_Name { get { return ScriptLocalization.Get("DlcHeretek/X4_Name", true, 0, true, false, null, null); } }

            public static string X4_Objective_1 { get { return ScriptLocalization.Get("DlcHeretek/X4_Objective_1", true, 0, true, false, null, null); } }

            /// <summary>
            /// X4_Start_1 to X4_Start_5 mirror the five X3 Start keys in count and order.
            /// </summary>
            public static string X4_Start_1 { get { return ScriptLocalization.Get("DlcHeretek/X4_Start_1", true, 0, true, false, null, null); } }

            public static string X4_Start_2 { get { return ScriptLocalization.Get("DlcHeretek/X4_Start_2", true, 0, true, false, null, null); } }

            public static string X4_Start_3 { get { return ScriptLocalization.Get("DlcHeretek/X4_Start_3", true, 0, true, false, null, null); } }

            public static string X4_Start_4 { get { return ScriptLocalization.Get("DlcHeretek/X4_Start_4", true, 0, true, false, null, null); } }

            public static string X4_Start_5 { get { return ScriptLocalization.Get("DlcHeretek/X4_Start_5", true, 0, true, false, null, null); } }

            public static string X4_Success { get { return ScriptLocalization.Get("DlcHeretek/X4_Success", true, 0, true, false, null, null); } }

            /// <summary>
            /// X4_Win runs from 1 to 9, all single digits, so ordinal and numeric order agree here.
            /// A new X4_Win_10 in the same pattern would sort between X4_Win_1 and X4_Win_2.
            /// </summary>
            public static string X4_Win_1 { get { return ScriptLocalization.Get("DlcHeretek/X4_Win_1", true, 0, true, false, null, null); } }

            public static string X4_Win_2 { get { return ScriptLocalization.Get("DlcHeretek/X4_Win_2", true, 0, true, false, null, null); } }

            public static string X4_Win_3 { get { return ScriptLocalization.Get("DlcHeretek/X4_Win_3", true, 0, true, false, null, null); } }

            public static string X4_Win_4 { get { return ScriptLocalization.Get("DlcHeretek/X4_Win_4", true, 0, true, false, null, null); } }

            public static string X4_Win_5 { get { return ScriptLocalization.Get("DlcHeretek/X4_Win_5", true, 0, true, false, null, null); } }

            public static string X4_Win_6 { get { return ScriptLocalization.Get("DlcHeretek/X4_Win_6", true, 0, true, false, null, null); } }

            public static string X4_Win_7 { get { return ScriptLocalization.Get("DlcHeretek/X4_Win_7", true, 0, true, false, null, null); } }

            public static string X4_Win_8 { get { return ScriptLocalization.Get("DlcHeretek/X4_Win_8", true, 0, true, false, null, null); } }

            public static string X4_Win_9 { get { return ScriptLocalization.Get("DlcHeretek/X4_Win_9", true, 0, true, false, null, null); } }

            /// <summary>
            /// The X5 group opens like X4, with Description followed by its events, but X5 has two
            /// events, Evt_1 and Evt_2.
            /// </summary>
            public static string X5_Description { get { return ScriptLocalization.Get("DlcHeretek/X5_Description", true, 0, true, false, null, null); } }

            /// <summary>
            /// X5_Evt_1 gives two options in Dia_1, then three lines in each of Dia_2 and Dia_3.
            /// </summary>
            public static string X5_Evt_1_Dia_1_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_1_Dia_1_Desc_1", true, 0, true, false, null, null); } }

            public static string X5_Evt_1_Dia_1_Opt_1_Desc { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_1_Dia_1_Opt_1_Desc", true, 0, true, false, null, null); } }

            public static string X5_Evt_1_Dia_1_Opt_1_Name { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_1_Dia_1_Opt_1_Name", true, 0, true, false, null, null); } }

            public static string X5_Evt_1_Dia_1_Opt_2_Desc { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_1_Dia_1_Opt_2_Desc", true, 0, true, false, null, null); } }

            public static string X5_Evt_1_Dia_1_Opt_2_Name { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_1_Dia_1_Opt_2_Name", true, 0, true, false, null, null); } }

            /// <summary>
            /// Dia_2 of X5_Evt_1 has three lines, the same count as Dia_2 of X4_Evt_1 and X4_Evt_3.
            /// </summary>
            public static string X5_Evt_1_Dia_2_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_1_Dia_2_Desc_1", true, 0, true, false, null, null); } }

            public static string X5_Evt_1_Dia_2_Desc_2 { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_1_Dia_2_Desc_2", true, 0, true, false, null, null); } }

            public static string X5_Evt_1_Dia_2_Desc_3 { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_1_Dia_2_Desc_3", true, 0, true, false, null, null); } }

            public static string X5_Evt_1_Dia_3_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_1_Dia_3_Desc_1", true, 0, true, false, null, null); } }

            public static string X5_Evt_1_Dia_3_Desc_2 { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_1_Dia_3_Desc_2", true, 0, true, false, null, null); } }

            public static string X5_Evt_1_Dia_3_Desc_3 { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_1_Dia_3_Desc_3", true, 0, true, false, null, null); } }

            public static string X5_Evt_1_Name { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_1_Name", true, 0, true, false, null, null); } }

            /// <summary>
            /// X5_Evt_2 also has two options, then three lines in Dia_2 and four in Dia_3. Like
            /// X4_Evt_3 and X5_Evt_1, it has no Dia_4 key.
            /// </summary>
            public static string X5_Evt_2_Dia_1_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_2_Dia_1_Desc_1", true, 0, true, false, null, null); } }

            public static string X5_Evt_2_Dia_1_Opt_1_Desc { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_2_Dia_1_Opt_1_Desc", true, 0, true, false, null, null); } }

            public static string X5_Evt_2_Dia_1_Opt_1_Name { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_2_Dia_1_Opt_1_Name", true, 0, true, false, null, null); } }

            public static string X5_Evt_2_Dia_1_Opt_2_Desc { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_2_Dia_1_Opt_2_Desc", true, 0, true, false, null, null); } }

            public static string X5_Evt_2_Dia_1_Opt_2_Name { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_2_Dia_1_Opt_2_Name", true, 0, true, false, null, null); } }

            public static string X5_Evt_2_Dia_2_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_2_Dia_2_Desc_1", true, 0, true, false, null, null); } }

            public static string X5_Evt_2_Dia_2_Desc_2 { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_2_Dia_2_Desc_2", true, 0, true, false, null, null); } }

            public static string X5_Evt_2_Dia_2_Desc_3 { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_2_Dia_2_Desc_3", true, 0, true, false, null, null); } }

            /// <summary>
            /// This Dia_3 runs from Desc_1 to Desc_4, matching the four-line Dia_3 of X4_Evt_1 and
            /// X4_Evt_3.
            /// </summary>
            public static string X5_Evt_2_Dia_3_Desc_1 { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_2_Dia_3_Desc_1", true, 0, true, false, null, null); } }

            public static string X5_Evt_2_Dia_3_Desc_2 { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_2_Dia_3_Desc_2", true, 0, true, false, null, null); } }

            public static string X5_Evt_2_Dia_3_Desc_3 { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_2_Dia_3_Desc_3", true, 0, true, false, null, null); } }

            public static string X5_Evt_2_Dia_3_Desc_4 { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_2_Dia_3_Desc_4", true, 0, true, false, null, null); } }

            /// <summary>
            /// X5_Evt_2_Name ends the last event block among these keys; the X5 Fail key follows.
            /// </summary>
            public static string X5_Evt_2_Name { get { return ScriptLocalization.Get("DlcHeretek/X5_Evt_2_Name", true, 0, true, false, null, null); } }

            /// <summary>
            /// X5_Fail starts the same Fail, Lose, Map, Name, Objective, Start, Success, Win
            /// sequence used by X3 and X4.
            /// </summary>
            public static string X5_Fail { get { return ScriptLocalization.Get("DlcHeretek/X5_Fail", true, 0, true, false, null, null); } }

            /// <summary>
            /// X5_Lose_1 to X5_Lose_4 are four terms, the same count as X3 and one more than X4.
            /// </summary>
            public static string X5_Lose_1 { get { return ScriptLocalization.Get("DlcHeretek/X5_Lose_1", true, 0, true, false, null, null); } }

            public static string X5_Lose_2 { get { return ScriptLocalization.Get("DlcHeretek/X5_Lose_2", true, 0, true, false, null, null); } }

            public static string X5_Lose_3 { get { return ScriptLocalization.Get("DlcHeretek/X5_Lose_3", true, 0, true, false, null, null); } }

            public static string X5_Lose_4 { get { return ScriptLocalization.Get("DlcHeretek/X5_Lose_4", true, 0, true, false, null, null); } }

            /// <summary>
            /// X5_Map runs from 1 to 8, the longest Map run here, against five for X3 and four for
            /// X4. Every suffix is a single digit, so the listed order matches the numbers.
            /// </summary>
            public static string X5_Map_1 { get { return ScriptLocalization.Get("DlcHeretek/X5_Map_1", true, 0, true, false, null, null); } }

            public static string X5_Map_2 { get { return ScriptLocalization.Get("DlcHeretek/X5_Map_2", true, 0, true, false, null, null); } }

            public static string X5_Map_3 { get { return ScriptLocalization.Get("DlcHeretek/X5_Map_3", true, 0, true, false, null, null); } }

            public static string X5_Map_4 { get { return ScriptLocalization.Get("DlcHeretek/X5_Map_4", true, 0, true, false, null, null); } }

            public static string X5_Map_5 { get { return ScriptLocalization.Get("DlcHeretek/X5_Map_5", true, 0, true, false, null, null); } }

            public static string X5_Map_6 { get { return ScriptLocalization.Get("DlcHeretek/X5_Map_6", true, 0, true, false, null, null); } }

            public static string X5_Map_7 { get { return ScriptLocalization.Get("DlcHeretek/X5_Map_7", true, 0, true, false, null, null); } }

            public static string X5_Map_8 { get { return ScriptLocalization.Get("DlcHeretek/X5_Map_8", true, 0, true, false, null, null); } }

            /// <summary>
            /// X5_Name and X5_Objective_1 are plain single terms read through the same Get call as
            /// every other getter.
            /// </summary>
            public static string X5_Name { get { return ScriptLocalization.Get("DlcHeretek/X5_Name", true, 0, true, false, null, null); } }

            public static string X5_Objective_1 { get { return ScriptLocalization.Get("DlcHeretek/X5_Objective_1", true, 0, true, false, null, null); } }

            /// <summary>
            /// X5_Start runs from 1 to 7, the longest Start run: two more than the five each in X3
            /// and X4.
            /// </summary>
            public static string X5_Start_1 { get { return ScriptLocalization.Get("DlcHeretek/X5_Start_1", true, 0, true, false, null, null); } }

            public static string X5_Start_2 { get { return ScriptLocalization.Get("DlcHeretek/X5_Start_2", true, 0, true, false, null, null); } }

            public static string X5_Start_3 { get { return ScriptLocalization.Get("DlcHeretek/X5_Start_3", true, 0, true, false, null, null); } }

            public static string X5_Start_4 { get { return ScriptLocalization.Get("DlcHeretek/X5_Start_4", true, 0, true, false, null, null); } }

            public static string X5_Start_5 { get { return ScriptLocalization.Get("DlcHeretek/X5_Start_5", true, 0, true, false, null, null); } }

            public static string X5_Start_6 { get { return ScriptLocalization.Get("DlcHeretek/X5_Start_6", true, 0, true, false, null, null); } }

            public static string X5_Start_7 { get { return ScriptLocalization.Get("DlcHeretek/X5_Start_7", true, 0, true, false, null, null); } }

            /// <summary>
            /// X5_Success sorts between Start and Win for the same reason as X3_Success and
            /// X4_Success, so all three groups keep a matching order.
            /// </summary>
            public static string X5_Success { get { return ScriptLocalization.Get("DlcHeretek/X5_Success", true, 0, true, false, null, null); } }

            /// <summary>
            /// X5_Win runs from 1 to 7, against seventeen for X3 and nine for X4. A loop over win
            /// texts needs a per-group count, for example 17, 9 and 7.
            /// </summary>
            public static string X5_Win_1 { get { return ScriptLocalization.Get("DlcHeretek/X5_Win_1", true, 0, true, false, null, null); } }

            public static string X5_Win_2 { get { return ScriptLocalization.Get("DlcHeretek/X5_Win_2", true, 0, true, false, null, null); } }

            public static string X5_Win_3 { get { return ScriptLocalization.Get("DlcHeretek/X5_Win_3", true, 0, true, false, null, null); } }

            public static string X5_Win_4 { get { return ScriptLocalization.Get("DlcHeretek/X5_Win_4", true, 0, true, false, null, null); } }

            public static string X5_Win_5 { get { return ScriptLocalization.Get("DlcHeretek/X5_Win_5", true, 0, true, false, null, null); } }

            public static string X5_Win_6 { get { return ScriptLocalization.Get("DlcHeretek/X5_Win_6", true, 0, true, false, null, null); } }

            /// <summary>
            /// X5_Win_7 is the last key under the DlcHeretek/ prefix in this class; the next class
            /// uses a separate prefix.
            /// </summary>
            public static string X5_Win_7 { get { return ScriptLocalization.Get("DlcHeretek/X5_Win_7", true, 0, true, false, null, null); } }
        }

        public static partial class DungeonModifier
        {
            /// <summary>
            /// DungeonModifier reads terms under its own DungeonModifier/ prefix rather than
            /// DlcHeretek/. It still passes the same trailing arguments to Get, so its getters
            /// differ from the others only in the key string.
            /// </summary>
            public static string MechanicusActivityDesc { get { return ScriptLocalization.Get("DungeonModifier/MechanicusActivityDesc", true, 0, true, false, null, null); } }

            /// <summary>
            /// As with MechanicusActivityDesc, the key text after the slash matches the property
            /// name character for character, so Get receives exactly
            /// "DungeonModifier/NecronCogntionReducedHalfDesc" as written.
            /// </summary>
            public static string NecronCogntionReducedHalfDesc { get { return ScriptLocalization.Get("DungeonModifier/NecronCogntionReducedHalfDesc", true, 0, true, false, null, null); } }
        }
    }
}
