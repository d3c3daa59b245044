/*
 * Maps fixed translation keys under the DlcHeretek prefix to static string properties, so callers
 * read a named property instead of typing a key string. Each getter passes one literal key to
 * ScriptLocalization.Get and returns the result unchanged. The key is always "DlcHeretek/"
 * followed by the property's own name. Nothing is cached or stored, so every read makes a new
 * lookup. No property depends on another or on the order of calls.
 */
namespace I2.Loc
{
  public static partial class ScriptLocalization
  {
    public static partial class DlcHeretek
    {
      /// <summary>
      /// The X1 keys in this class run from Start_2 to Start_5, then Success, then Win_1 to Win_12.
      /// The getter has no backing field, so reading it twice calls Get twice and returns whatever
      /// Get yields at that moment.
      /// </summary>
      public static string X1_Start_2
      {
        get
        {
          // The literal must match the term name exactly, including case and the slash after the
          // category. If the property is renamed but this string is left as it is, the property
          // keeps reading the old key. The compiler cannot catch that mismatch.
          return ScriptLocalization.Get("DlcHeretek/X1_Start_2");
        }
      }
      public static string X1_Start_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X1_Start_3");
        }
      }
      public static string X1_Start_4
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X1_Start_4");
        }
      }
      /// <summary>
      /// The last numbered X1 start key, read the same way as the others. Nothing here checks
      /// whether Get returned null or an empty string, so any such value reaches the caller as it
      /// is.
      /// </summary>
      public static string X1_Start_5
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X1_Start_5");
        }
      }
      /// <summary>
      /// The X1_Success key sits between the Start and Win keys only because the members are sorted
      /// by name. Where a property is placed has no effect on what it returns.
      /// </summary>
      public static string X1_Success
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X1_Success");
        }
      }
      /// <summary>
      /// Win_1 is the first of twelve numbered X1 win keys. Each key has its own property rather
      /// than an indexed lookup, so a caller that needs "Win_n" for a computed n has to pick the
      /// property itself.
      /// </summary>
      public static string X1_Win_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X1_Win_1");
        }
      }
      /// <summary>
      /// X1_Win_10 comes after Win_1 and before Win_2 because names are compared character by
      /// character, not numerically. For example, "Win_10" sorts before "Win_2" because '1' sorts
      /// before '2'. Reordering the properties changes nothing at runtime.
      /// </summary>
      public static string X1_Win_10
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X1_Win_10");
        }
      }
      public static string X1_Win_11
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X1_Win_11");
        }
      }
      /// <summary>
      /// Win_12 is the highest X1 win index, and its key string carries the same number as the
      /// property name.
      /// </summary>
      public static string X1_Win_12
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X1_Win_12");
        }
      }
      public static string X1_Win_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X1_Win_2");
        }
      }
      public static string X1_Win_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X1_Win_3");
        }
      }
      public static string X1_Win_4
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X1_Win_4");
        }
      }
      public static string X1_Win_5
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X1_Win_5");
        }
      }
      public static string X1_Win_6
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X1_Win_6");
        }
      }
      public static string X1_Win_7
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X1_Win_7");
        }
      }
      public static string X1_Win_8
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X1_Win_8");
        }
      }
      /// <summary>
      /// Win_9 comes last among the X1 win keys, because under character ordering "Win_9" sorts
      /// after "Win_12".
      /// </summary>
      public static string X1_Win_9
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X1_Win_9");
        }
      }
      /// <summary>
      /// The X2 group starts here. In order it holds Description, three Evt blocks, Fail, Lose_1
      /// and Lose_2, Map_1 to Map_4, Name, Objective_1, Start_1 to Start_5, Success, and Win_1 to
      /// Win_5.
      /// </summary>
      public static string X2_Description
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Description");
        }
      }
      /// <summary>
      /// Evt keys follow the shape X2_Evt_n_Dia_m_Desc_k, and every Evt block has its own Name key.
      /// In this block, Dia_1 and Dia_3 each have three Desc keys, Dia_2 has two and Dia_4 has
      /// three.
      /// </summary>
      public static string X2_Evt_1_Dia_1_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_1_Desc_1");
        }
      }
      public static string X2_Evt_1_Dia_1_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_1_Desc_2");
        }
      }
      public static string X2_Evt_1_Dia_1_Desc_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_1_Desc_3");
        }
      }
      /// <summary>
      /// Option keys appear only under Dia_1, in pairs: Opt_k_Desc and Opt_k_Name, for k from 1 to
      /// 3. Desc sorts before Name within a pair. The two halves of a pair are separate lookups, so
      /// showing both costs two calls to Get.
      /// </summary>
      public static string X2_Evt_1_Dia_1_Opt_1_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_1_Opt_1_Desc");
        }
      }
      public static string X2_Evt_1_Dia_1_Opt_1_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_1_Opt_1_Name");
        }
      }
      public static string X2_Evt_1_Dia_1_Opt_2_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_1_Opt_2_Desc");
        }
      }
      public static string X2_Evt_1_Dia_1_Opt_2_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_1_Opt_2_Name");
        }
      }
      public static string X2_Evt_1_Dia_1_Opt_3_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_1_Opt_3_Desc");
        }
      }
      public static string X2_Evt_1_Dia_1_Opt_3_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_1_Opt_3_Name");
        }
      }
      /// <summary>
      /// Dia_2 of X2_Evt_1 stops at Desc_2, one key fewer than Dia_1 and Dia_3 in the same block.
      /// </summary>
      public static string X2_Evt_1_Dia_2_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_2_Desc_1");
        }
      }
      public static string X2_Evt_1_Dia_2_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_2_Desc_2");
        }
      }
      public static string X2_Evt_1_Dia_3_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_3_Desc_1");
        }
      }
      public static string X2_Evt_1_Dia_3_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_3_Desc_2");
        }
      }
      public static string X2_Evt_1_Dia_3_Desc_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_3_Desc_3");
        }
      }
      public static string X2_Evt_1_Dia_4_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_4_Desc_1");
        }
      }
      public static string X2_Evt_1_Dia_4_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_4_Desc_2");
        }
      }
      public static string X2_Evt_1_Dia_4_Desc_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Dia_4_Desc_3");
        }
      }
      /// <summary>
      /// The Name key for X2_Evt_1 follows its Dia keys only because "Name" sorts after "Dia" by
      /// character.
      /// </summary>
      public static string X2_Evt_1_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_1_Name");
        }
      }
      /// <summary>
      /// In X2_Evt_2, Dia_1 has a single Desc key followed by three option pairs, unlike X2_Evt_1,
      /// where Dia_1 has three Desc keys.
      /// </summary>
      public static string X2_Evt_2_Dia_1_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_2_Dia_1_Desc_1");
        }
      }
      public static string X2_Evt_2_Dia_1_Opt_1_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_2_Dia_1_Opt_1_Desc");
        }
      }
      public static string X2_Evt_2_Dia_1_Opt_1_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_2_Dia_1_Opt_1_Name");
        }
      }
      public static string X2_Evt_2_Dia_1_Opt_2_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_2_Dia_1_Opt_2_Desc");
        }
      }
      public static string X2_Evt_2_Dia_1_Opt_2_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_2_Dia_1_Opt_2_Name");
        }
      }
      public static string X2_Evt_2_Dia_1_Opt_3_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_2_Dia_1_Opt_3_Desc");
        }
      }
      public static string X2_Evt_2_Dia_1_Opt_3_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_2_Dia_1_Opt_3_Name");
        }
      }
      /// <summary>
      /// Dia_2 of X2_Evt_2 has two Desc keys, and Dia_3 and Dia_4 that follow each have three.
      /// </summary>
      public static string X2_Evt_2_Dia_2_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_2_Dia_2_Desc_1");
        }
      }
      public static string X2_Evt_2_Dia_2_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_2_Dia_2_Desc_2");
        }
      }
      public static string X2_Evt_2_Dia_3_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_2_Dia_3_Desc_1");
        }
      }
      public static string X2_Evt_2_Dia_3_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_2_Dia_3_Desc_2");
        }
      }
      public static string X2_Evt_2_Dia_3_Desc_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_2_Dia_3_Desc_3");
        }
      }
      public static string X2_Evt_2_Dia_4_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_2_Dia_4_Desc_1");
        }
      }
      public static string X2_Evt_2_Dia_4_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_2_Dia_4_Desc_2");
        }
      }
      public static string X2_Evt_2_Dia_4_Desc_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_2_Dia_4_Desc_3");
        }
      }
      /// <summary>
      /// This is the Name key for the second X2 Evt block. Its key string repeats the property name
      /// after the category prefix.
      /// </summary>
      public static string X2_Evt_2_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_2_Name");
        }
      }
      /// <summary>
      /// X2_Evt_3 keeps the single Desc key plus three option pairs under Dia_1. Unlike the two
      /// blocks before it, its Dia_2 runs to Desc_3.
      /// </summary>
      public static string X2_Evt_3_Dia_1_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Dia_1_Desc_1");
        }
      }
      public static string X2_Evt_3_Dia_1_Opt_1_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Dia_1_Opt_1_Desc");
        }
      }
      public static string X2_Evt_3_Dia_1_Opt_1_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Dia_1_Opt_1_Name");
        }
      }
      public static string X2_Evt_3_Dia_1_Opt_2_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Dia_1_Opt_2_Desc");
        }
      }
      public static string X2_Evt_3_Dia_1_Opt_2_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Dia_1_Opt_2_Name");
        }
      }
      public static string X2_Evt_3_Dia_1_Opt_3_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Dia_1_Opt_3_Desc");
        }
      }
      public static string X2_Evt_3_Dia_1_Opt_3_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Dia_1_Opt_3_Name");
        }
      }
      /// <summary>
      /// All three Desc keys of Dia_2 in X2_Evt_3 are listed here. Dia_3 and Dia_4 each also have
      /// three.
      /// </summary>
      public static string X2_Evt_3_Dia_2_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Dia_2_Desc_1");
        }
      }
      public static string X2_Evt_3_Dia_2_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Dia_2_Desc_2");
        }
      }
      public static string X2_Evt_3_Dia_2_Desc_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Dia_2_Desc_3");
        }
      }
      public static string X2_Evt_3_Dia_3_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Dia_3_Desc_1");
        }
      }
      public static string X2_Evt_3_Dia_3_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Dia_3_Desc_2");
        }
      }
      public static string X2_Evt_3_Dia_3_Desc_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Dia_3_Desc_3");
        }
      }
      public static string X2_Evt_3_Dia_4_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Dia_4_Desc_1");
        }
      }
      public static string X2_Evt_3_Dia_4_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Dia_4_Desc_2");
        }
      }
      public static string X2_Evt_3_Dia_4_Desc_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Dia_4_Desc_3");
        }
      }
      /// <summary>
      /// The last X2 Evt Name key. The X2 keys that follow are not grouped by Evt.
      /// </summary>
      public static string X2_Evt_3_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Evt_3_Name");
        }
      }
      /// <summary>
      /// X2_Fail is followed by Lose_1 and Lose_2. All of them are plain lookups with no shared
      /// state.
      /// </summary>
      public static string X2_Fail
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Fail");
        }
      }
      public static string X2_Lose_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Lose_1");
        }
      }
      public static string X2_Lose_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Lose_2");
        }
      }
      /// <summary>
      /// Map_1 to Map_4 are four separate X2 keys, each read with its own call to Get.
      /// </summary>
      public static string X2_Map_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Map_1");
        }
      }
      public static string X2_Map_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Map_2");
        }
      }
      public static string X2_Map_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Map_3");
        }
      }
      public static string X2_Map_4
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Map_4");
        }
      }
      public static string X2_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Name");
        }
      }
      /// <summary>
      /// Objective_1 is the only X2 objective key in this class.
      /// </summary>
      public static string X2_Objective_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Objective_1");
        }
      }
      /// <summary>
      /// X2 start keys begin at Start_1. The X1 start keys in this class begin at Start_2.
      /// </summary>
      public static string X2_Start_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Start_1");
        }
      }
      public static string X2_Start_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Start_2");
        }
      }
      public static string X2_Start_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Start_3");
        }
      }
      public static string X2_Start_4
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Start_4");
        }
      }
      public static string X2_Start_5
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Start_5");
        }
      }
      /// <summary>
      /// X2_Success is followed by Win_1 to Win_5. The numbers stay in the right order here because
      /// every index is a single digit.
      /// </summary>
      public static string X2_Success
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Success");
        }
      }
      public static string X2_Win_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Win_1");
        }
      }
      public static string X2_Win_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Win_2");
        }
      }
      public static string X2_Win_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Win_3");
        }
      }
      public static string X2_Win_4
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Win_4");
        }
      }
      public static string X2_Win_5
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X2_Win_5");
        }
      }
      /// <summary>
      /// The X3 group in this class holds Description and three Evt blocks, using the same Evt,
      /// Dia, Desc and Opt key shape as X2.
      /// </summary>
      public static string X3_Description
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Description");
        }
      }
      /// <summary>
      /// X3_Evt_1 Dia_1 has one Desc key followed by three Opt_k_Desc and Opt_k_Name pairs, each
      /// pair read through two separate properties.
      /// </summary>
      public static string X3_Evt_1_Dia_1_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Dia_1_Desc_1");
        }
      }
      public static string X3_Evt_1_Dia_1_Opt_1_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Dia_1_Opt_1_Desc");
        }
      }
      public static string X3_Evt_1_Dia_1_Opt_1_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Dia_1_Opt_1_Name");
        }
      }
      public static string X3_Evt_1_Dia_1_Opt_2_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Dia_1_Opt_2_Desc");
        }
      }
      public static string X3_Evt_1_Dia_1_Opt_2_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Dia_1_Opt_2_Name");
        }
      }
      public static string X3_Evt_1_Dia_1_Opt_3_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Dia_1_Opt_3_Desc");
        }
      }
      public static string X3_Evt_1_Dia_1_Opt_3_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Dia_1_Opt_3_Name");
        }
      }
      /// <summary>
      /// In X3_Evt_1, Dia_2 has two Desc keys, Dia_3 has three, and Dia_4 runs to Desc_4.
      /// </summary>
      public static string X3_Evt_1_Dia_2_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Dia_2_Desc_1");
        }
      }
      public static string X3_Evt_1_Dia_2_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Dia_2_Desc_2");
        }
      }
      public static string X3_Evt_1_Dia_3_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Dia_3_Desc_1");
        }
      }
      public static string X3_Evt_1_Dia_3_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Dia_3_Desc_2");
        }
      }
      public static string X3_Evt_1_Dia_3_Desc_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Dia_3_Desc_3");
        }
      }
      public static string X3_Evt_1_Dia_4_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Dia_4_Desc_1");
        }
      }
      public static string X3_Evt_1_Dia_4_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Dia_4_Desc_2");
        }
      }
      public static string X3_Evt_1_Dia_4_Desc_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Dia_4_Desc_3");
        }
      }
      /// <summary>
      /// This is the only fourth Desc key in X3_Evt_1, so the count of Desc keys differs from one
      /// Dia to the next.
      /// </summary>
      public static string X3_Evt_1_Dia_4_Desc_4
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Dia_4_Desc_4");
        }
      }
      public static string X3_Evt_1_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_1_Name");
        }
      }
      /// <summary>
      /// X3_Evt_2 repeats the Dia_1 layout of one Desc key plus three option pairs.
      /// </summary>
      public static string X3_Evt_2_Dia_1_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_1_Desc_1");
        }
      }
      public static string X3_Evt_2_Dia_1_Opt_1_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_1_Opt_1_Desc");
        }
      }
      public static string X3_Evt_2_Dia_1_Opt_1_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_1_Opt_1_Name");
        }
      }
      public static string X3_Evt_2_Dia_1_Opt_2_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_1_Opt_2_Desc");
        }
      }
      public static string X3_Evt_2_Dia_1_Opt_2_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_1_Opt_2_Name");
        }
      }
      public static string X3_Evt_2_Dia_1_Opt_3_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_1_Opt_3_Desc");
        }
      }
      public static string X3_Evt_2_Dia_1_Opt_3_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_1_Opt_3_Name");
        }
      }
      /// <summary>
      /// In X3_Evt_2, each of Dia_2, Dia_3 and Dia_4 runs from Desc_1 to Desc_4.
      /// </summary>
      public static string X3_Evt_2_Dia_2_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_2_Desc_1");
        }
      }
      public static string X3_Evt_2_Dia_2_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_2_Desc_2");
        }
      }
      public static string X3_Evt_2_Dia_2_Desc_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_2_Desc_3");
        }
      }
      public static string X3_Evt_2_Dia_2_Desc_4
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_2_Desc_4");
        }
      }
      public static string X3_Evt_2_Dia_3_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_3_Desc_1");
        }
      }
      public static string X3_Evt_2_Dia_3_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_3_Desc_2");
        }
      }
      public static string X3_Evt_2_Dia_3_Desc_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_3_Desc_3");
        }
      }
      public static string X3_Evt_2_Dia_3_Desc_4
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_3_Desc_4");
        }
      }
      public static string X3_Evt_2_Dia_4_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_4_Desc_1");
        }
      }
      public static string X3_Evt_2_Dia_4_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_4_Desc_2");
        }
      }
      public static string X3_Evt_2_Dia_4_Desc_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_4_Desc_3");
        }
      }
      public static string X3_Evt_2_Dia_4_Desc_4
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Dia_4_Desc_4");
        }
      }
      public static string X3_Evt_2_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_2_Name");
        }
      }
      /// <summary>
      /// X3_Evt_3 opens with the same Dia_1 layout, one Desc key and three option pairs.
      /// </summary>
      public static string X3_Evt_3_Dia_1_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_1_Desc_1");
        }
      }
      public static string X3_Evt_3_Dia_1_Opt_1_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_1_Opt_1_Desc");
        }
      }
      public static string X3_Evt_3_Dia_1_Opt_1_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_1_Opt_1_Name");
        }
      }
      public static string X3_Evt_3_Dia_1_Opt_2_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_1_Opt_2_Desc");
        }
      }
      public static string X3_Evt_3_Dia_1_Opt_2_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_1_Opt_2_Name");
        }
      }
      public static string X3_Evt_3_Dia_1_Opt_3_Desc
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_1_Opt_3_Desc");
        }
      }
      public static string X3_Evt_3_Dia_1_Opt_3_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_1_Opt_3_Name");
        }
      }
      /// <summary>
      /// Dia_2 and Dia_3 of X3_Evt_3 both run to Desc_5, the highest Desc index in this class.
      /// Dia_4 stops at Desc_4.
      /// </summary>
      public static string X3_Evt_3_Dia_2_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_2_Desc_1");
        }
      }
      public static string X3_Evt_3_Dia_2_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_2_Desc_2");
        }
      }
      public static string X3_Evt_3_Dia_2_Desc_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_2_Desc_3");
        }
      }
      public static string X3_Evt_3_Dia_2_Desc_4
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_2_Desc_4");
        }
      }
      public static string X3_Evt_3_Dia_2_Desc_5
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_2_Desc_5");
        }
      }
      public static string X3_Evt_3_Dia_3_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_3_Desc_1");
        }
      }
      public static string X3_Evt_3_Dia_3_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_3_Desc_2");
        }
      }
      public static string X3_Evt_3_Dia_3_Desc_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_3_Desc_3");
        }
      }
      public static string X3_Evt_3_Dia_3_Desc_4
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_3_Desc_4");
        }
      }
      public static string X3_Evt_3_Dia_3_Desc_5
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_3_Desc_5");
        }
      }
      /// <summary>
      /// These are the last Dia keys in the class. As with every property here, reading one calls
      /// Get afresh with its fixed literal.
      /// </summary>
      public static string X3_Evt_3_Dia_4_Desc_1
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_4_Desc_1");
        }
      }
      public static string X3_Evt_3_Dia_4_Desc_2
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_4_Desc_2");
        }
      }
      public static string X3_Evt_3_Dia_4_Desc_3
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_4_Desc_3");
        }
      }
      public static string X3_Evt_3_Dia_4_Desc_4
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Dia_4_Desc_4");
        }
      }
      /// <summary>
      /// This is the final Name key and the last member of DlcHeretek.
      /// </summary>
      public static string X3_Evt_3_Name
      {
        get
        {
          return ScriptLocalization.Get("DlcHeretek/X3_Evt_3_Name");
        }
      }
    }
  }
}
