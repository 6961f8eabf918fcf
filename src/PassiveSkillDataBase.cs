/*
 * Builds and serves a fixed, in-memory table of 52 combo entries, each filled with an id, type,
 * subtype, effect value and localized name and description. A single shared instance is reached
 * through getInstance; a caller runs initDatabase once, which rebuilds the table, attaches text
 * from GameText, and then runs the supplied callback synchronously. Only after that callback fires
 * are GetComboMap and GetCombo_ByID meant to be used, since before initialization the map is empty
 * and lookups fail.
 */
using System.Collections.Generic;
using UnityEngine;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds the combo table as a process-wide singleton; the public constructor still allows extra
/// instances, but those have their own empty map and do not share the table.
/// </summary>
public class PassiveSkillDataBase
{
	/// <summary>
	/// Signature of the completion callback that initDatabase receives and initItemList runs after
	/// the table is built.
	/// </summary>
	public delegate void DispatchCallback ();
	/// <summary>
	/// Set on each initDatabase call, so a second initialization replaces the earlier callback.
	/// </summary>
	private DispatchCallback callBack;
	/// <summary>
	/// Created when the type is first used, so getInstance never returns null.
	/// </summary>
	private static PassiveSkillDataBase instance = new PassiveSkillDataBase();
	/// <summary>
	/// Keyed by combo id, and each key equals the id set inside its GameCombo; starts empty until
	/// initItemList replaces it.
	/// </summary>
	private Dictionary<int,GameCombo> comboMap = new Dictionary<int, GameCombo>();

	public PassiveSkillDataBase()
	{
	}
	
	/// <summary>
	/// Returns the shared instance; its map stays empty until initDatabase has run on it.
	/// </summary>
	public static PassiveSkillDataBase getInstance()
	{
		return instance;
	}

	/// <summary>
	/// Returns the live dictionary, not a copy, so callers see and can change the shared table. A
	/// later initDatabase swaps in a new dictionary, leaving references obtained earlier pointing
	/// at the old one.
	/// </summary>
	public Dictionary<int,GameCombo> GetComboMap()
	{
		return comboMap;
	}

	/// <summary>
	/// Uses the dictionary indexer, so any id outside 1 to 52, or any call before initialization,
	/// throws KeyNotFoundException instead of returning null.
	/// </summary>
	public GameCombo GetCombo_ByID(int ID)
	{
		return comboMap[ID];
	}

	/// <summary>
	/// The whole build runs synchronously inside this call, and the callback fires before it
	/// returns; a null callback makes the final step throw after the table is already built.
	/// </summary>
	public void initDatabase (MonoBehaviour mono, DispatchCallback _callBack)
	{
		callBack = _callBack;
		initItemList ();

	}
	
	/// <summary>
	/// The entries follow a grid: id = (subType - 1) * 13 + type, with types 1 to 13 and subtypes 1
	/// to 4. For example, id 29 is (3 - 1) * 13 + 3, giving type 3, subtype 3, effect 150. Effect
	/// mostly scales with subtype: types 1 and 10 to 13 use the subtype itself; types 3, 4 and 8
	/// use 50, 100, 150, 200; types 5 to 7 use 10, 20, 30, 40.
	/// </summary>
	void initItemList ()
	{	
		// A fresh dictionary is made on each run, so running initialization again does not hit
		// duplicate-key errors from Add.
		comboMap = new Dictionary<int, GameCombo> ();
		// One local variable is reused, but each block assigns a new GameCombo before adding it,
		// so every key holds a distinct object.
		GameCombo combo = new GameCombo ();
		combo.setGameComboId (1);
		combo.setGameComboType (1);
		combo.setGameComboSubType (1);
		combo.setGameComboEffect (1);
		comboMap.Add (1, combo);

		combo = new GameCombo ();
		combo.setGameComboId (2);
		combo.setGameComboType (2);
		combo.setGameComboSubType (1);
		combo.setGameComboEffect (20);
		comboMap.Add (2, combo);

		combo = new GameCombo ();
		combo.setGameComboId (3);
		combo.setGameComboType (3);
		combo.setGameComboSubType (1);
		combo.setGameComboEffect (50);
		comboMap.Add (3, combo);

		combo = new GameCombo ();
		combo.setGameComboId (4);
		combo.setGameComboType (4);
		combo.setGameComboSubType (1);
		combo.setGameComboEffect (50);
		comboMap.Add (4, combo);

		combo = new GameCombo ();
		combo.setGameComboId (5);
		combo.setGameComboType (5);
		combo.setGameComboSubType (1);
		combo.setGameComboEffect (10);
		comboMap.Add (5, combo);

		combo = new GameCombo ();
		combo.setGameComboId (6);
		combo.setGameComboType (6);
		combo.setGameComboSubType (1);
		combo.setGameComboEffect (10);
		comboMap.Add (6, combo);

		combo = new GameCombo ();
		combo.setGameComboId (7);
		combo.setGameComboType (7);
		combo.setGameComboSubType (1);
		combo.setGameComboEffect (10);
		comboMap.Add (7, combo);

		combo = new GameCombo ();
		combo.setGameComboId (8);
		combo.setGameComboType (8);
		combo.setGameComboSubType (1);
		combo.setGameComboEffect (50);
		comboMap.Add (8, combo);

		combo = new GameCombo ();
		combo.setGameComboId (9);
		combo.setGameComboType (9);
		combo.setGameComboSubType (1);
		combo.setGameComboEffect (20);
		comboMap.Add (9, combo);

		combo = new GameCombo ();
		combo.setGameComboId (10);
		combo.setGameComboType (10);
		combo.setGameComboSubType (1);
		combo.setGameComboEffect (1);
		comboMap.Add (10, combo);

		combo = new GameCombo ();
		combo.setGameComboId (11);
		combo.setGameComboType (11);
		combo.setGameComboSubType (1);
		combo.setGameComboEffect (1);
		comboMap.Add (11, combo);

		combo = new GameCombo ();
		combo.setGameComboId (12);
		combo.setGameComboType (12);
		combo.setGameComboSubType (1);
		combo.setGameComboEffect (1);
		comboMap.Add (12, combo);

		combo = new GameCombo ();
		combo.setGameComboId (13);
		combo.setGameComboType (13);
		combo.setGameComboSubType (1);
		combo.setGameComboEffect (1);
		comboMap.Add (13, combo);

		// Second row of the grid: subtype 2 repeats types 1 to 13 with ids 14 to 26.
		combo = new GameCombo ();
		combo.setGameComboId (14);
		combo.setGameComboType (1);
		combo.setGameComboSubType (2);
		combo.setGameComboEffect (2);
		comboMap.Add (14, combo);

		combo = new GameCombo ();
		combo.setGameComboId (15);
		combo.setGameComboType (2);
		combo.setGameComboSubType (2);
		combo.setGameComboEffect (40);
		comboMap.Add (15, combo);

		combo = new GameCombo ();
		combo.setGameComboId (16);
		combo.setGameComboType (3);
		combo.setGameComboSubType (2);
		combo.setGameComboEffect (100);
		comboMap.Add (16, combo);

		combo = new GameCombo ();
		combo.setGameComboId (17);
		combo.setGameComboType (4);
		combo.setGameComboSubType (2);
		combo.setGameComboEffect (100);
		comboMap.Add (17, combo);

		combo = new GameCombo ();
		combo.setGameComboId (18);
		combo.setGameComboType (5);
		combo.setGameComboSubType (2);
		combo.setGameComboEffect (20);
		comboMap.Add (18, combo);

		combo = new GameCombo ();
		combo.setGameComboId (19);
		combo.setGameComboType (6);
		combo.setGameComboSubType (2);
		combo.setGameComboEffect (20);
		comboMap.Add (19, combo);

		combo = new GameCombo ();
		combo.setGameComboId (20);
		combo.setGameComboType (7);
		combo.setGameComboSubType (2);
		combo.setGameComboEffect (20);
		comboMap.Add (20, combo);

		combo = new GameCombo ();
		combo.setGameComboId (21);
		combo.setGameComboType (8);
		combo.setGameComboSubType (2);
		combo.setGameComboEffect (100);
		comboMap.Add (21, combo);

		combo = new GameCombo ();
		combo.setGameComboId (22);
		combo.setGameComboType (9);
		combo.setGameComboSubType (2);
		combo.setGameComboEffect (40);
		comboMap.Add (22, combo);

		combo = new GameCombo ();
		combo.setGameComboId (23);
		combo.setGameComboType (10);
		combo.setGameComboSubType (2);
		combo.setGameComboEffect (2);
		comboMap.Add (23, combo);

		combo = new GameCombo ();
		combo.setGameComboId (24);
		combo.setGameComboType (11);
		combo.setGameComboSubType (2);
		combo.setGameComboEffect (2);
		comboMap.Add (24, combo);

		combo = new GameCombo ();
		combo.setGameComboId (25);
		combo.setGameComboType (12);
		combo.setGameComboSubType (2);
		combo.setGameComboEffect (2);
		comboMap.Add (25, combo);

		combo = new GameCombo ();
		combo.setGameComboId (26);
		combo.setGameComboType (13);
		combo.setGameComboSubType (2);
		combo.setGameComboEffect (2);
		comboMap.Add (26, combo);

		// Subtype 3 covers ids 27 to 39.
		combo = new GameCombo ();
		combo.setGameComboId (27);
		combo.setGameComboType (1);
		combo.setGameComboSubType (3);
		combo.setGameComboEffect (3);
		comboMap.Add (27, combo);

		combo = new GameCombo ();
		combo.setGameComboId (28);
		combo.setGameComboType (2);
		combo.setGameComboSubType (3);
		combo.setGameComboEffect (60);
		comboMap.Add (28, combo);

		combo = new GameCombo ();
		combo.setGameComboId (29);
		combo.setGameComboType (3);
		combo.setGameComboSubType (3);
		combo.setGameComboEffect (150);
		comboMap.Add (29, combo);

		combo = new GameCombo ();
		combo.setGameComboId (30);
		combo.setGameComboType (4);
		combo.setGameComboSubType (3);
		combo.setGameComboEffect (150);
		comboMap.Add (30, combo);

		combo = new GameCombo ();
		combo.setGameComboId (31);
		combo.setGameComboType (5);
		combo.setGameComboSubType (3);
		combo.setGameComboEffect (30);
		comboMap.Add (31, combo);

		combo = new GameCombo ();
		combo.setGameComboId (32);
		combo.setGameComboType (6);
		combo.setGameComboSubType (3);
		combo.setGameComboEffect (30);
		comboMap.Add (32, combo);

		combo = new GameCombo ();
		combo.setGameComboId (33);
		combo.setGameComboType (7);
		combo.setGameComboSubType (3);
		combo.setGameComboEffect (30);
		comboMap.Add (33, combo);

		combo = new GameCombo ();
		combo.setGameComboId (34);
		combo.setGameComboType (8);
		combo.setGameComboSubType (3);
		combo.setGameComboEffect (150);
		comboMap.Add (34, combo);

		combo = new GameCombo ();
		combo.setGameComboId (35);
		combo.setGameComboType (9);
		combo.setGameComboSubType (3);
		combo.setGameComboEffect (60);
		comboMap.Add (35, combo);

		combo = new GameCombo ();
		combo.setGameComboId (36);
		combo.setGameComboType (10);
		combo.setGameComboSubType (3);
		combo.setGameComboEffect (3);
		comboMap.Add (36, combo);

		combo = new GameCombo ();
		combo.setGameComboId (37);
		combo.setGameComboType (11);
		combo.setGameComboSubType (3);
		combo.setGameComboEffect (3);
		comboMap.Add (37, combo);

		combo = new GameCombo ();
		combo.setGameComboId (38);
		combo.setGameComboType (12);
		combo.setGameComboSubType (3);
		combo.setGameComboEffect (3);
		comboMap.Add (38, combo);

		combo = new GameCombo ();
		combo.setGameComboId (39);
		combo.setGameComboType (13);
		combo.setGameComboSubType (3);
		combo.setGameComboEffect (3);
		comboMap.Add (39, combo);

		// Subtype 4 covers ids 40 to 52; type 9 gets effect 100 here, after 20, 40 and 60 in the
		// earlier rows, so that type does not step evenly.
		combo = new GameCombo ();
		combo.setGameComboId (40);
		combo.setGameComboType (1);
		combo.setGameComboSubType (4);
		combo.setGameComboEffect (4);
		comboMap.Add (40, combo);

		combo = new GameCombo ();
		combo.setGameComboId (41);
		combo.setGameComboType (2);
		combo.setGameComboSubType (4);
		combo.setGameComboEffect (80);
		comboMap.Add (41, combo);

		combo = new GameCombo ();
		combo.setGameComboId (42);
		combo.setGameComboType (3);
		combo.setGameComboSubType (4);
		combo.setGameComboEffect (200);
		comboMap.Add (42, combo);

		combo = new GameCombo ();
		combo.setGameComboId (43);
		combo.setGameComboType (4);
		combo.setGameComboSubType (4);
		combo.setGameComboEffect (200);
		comboMap.Add (43, combo);

		combo = new GameCombo ();
		combo.setGameComboId (44);
		combo.setGameComboType (5);
		combo.setGameComboSubType (4);
		combo.setGameComboEffect (40);
		comboMap.Add (44, combo);

		combo = new GameCombo ();
		combo.setGameComboId (45);
		combo.setGameComboType (6);
		combo.setGameComboSubType (4);
		combo.setGameComboEffect (40);
		comboMap.Add (45, combo);

		combo = new GameCombo ();
		combo.setGameComboId (46);
		combo.setGameComboType (7);
		combo.setGameComboSubType (4);
		combo.setGameComboEffect (40);
		comboMap.Add (46, combo);

		combo = new GameCombo ();
		combo.setGameComboId (47);
		combo.setGameComboType (8);
		combo.setGameComboSubType (4);
		combo.setGameComboEffect (200);
		comboMap.Add (47, combo);

		combo = new GameCombo ();
		combo.setGameComboId (48);
		combo.setGameComboType (9);
		combo.setGameComboSubType (4);
		combo.setGameComboEffect (100);
		comboMap.Add (48, combo);

		combo = new GameCombo ();
		combo.setGameComboId (49);
		combo.setGameComboType (10);
		combo.setGameComboSubType (4);
		combo.setGameComboEffect (4);
		comboMap.Add (49, combo);

		combo = new GameCombo ();
		combo.setGameComboId (50);
		combo.setGameComboType (11);
		combo.setGameComboSubType (4);
		combo.setGameComboEffect (4);
		comboMap.Add (50, combo);

		combo = new GameCombo ();
		combo.setGameComboId (51);
		combo.setGameComboType (12);
		combo.setGameComboSubType (4);
		combo.setGameComboEffect (4);
		comboMap.Add (51, combo);

		combo = new GameCombo ();
		combo.setGameComboId (52);
		combo.setGameComboType (13);
		combo.setGameComboSubType (4);
		combo.setGameComboEffect (4);
		comboMap.Add (52, combo);

		// Text is attached only after all 52 entries exist. The values are mutated in place and
		// the keys are left alone, so changing entries during the loop is allowed.
		foreach (GameCombo value in comboMap.Values) {
			// Each entry gets its own name, keyed 140000 plus its id; for id 27 the key is 140027.
			// The text table must hold keys 140001 to 140052.
			string combo_name = GameText.getInstance ().langMap [140000 + (int)value.getGameComboId ()];
			// The description is keyed by type rather than id, so the four subtypes of one type
			// share it; id 27 has type 1 and reads key 141001. Keys 141001 to 141013 must exist.
			string combo_desc = GameText.getInstance ().langMap [141000 + (int)value.getGameComboType ()];

			value.setGameComboName (combo_name);
			value.setGameComboDesc (combo_desc);
		}
		
		// Runs last, so the callback sees a complete table with names and descriptions set. Any
		// exception thrown from the lookups above stops the build before this line, and the
		// callback never fires.
		callBack ();
	}
	
}
