/*
 * Builds a fixed table of suggestions grouped by an integer character key, and hands out one at
 * random. The single instance is created eagerly and reached through getInstance. initDatabase
 * must run before GetRandomSuggestion, and EmployeeDatabase must already be loaded, because the
 * key range depends on its employee count. initDatabase stores the caller's callback and creates
 * one empty list per key from 1 up to the employee count plus 10. It then fills 18 of those keys
 * with three suggestions each and invokes the callback synchronously. GetRandomSuggestion picks
 * one entry uniformly from the list for the given key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DataObject;

namespace AssemblyCSharp
{
		public class SuggestionDatabase
		{
				/// <summary>
				/// Created when the class is first used, so getInstance always returns this one
				/// object, and the map it fills lasts for the life of the program.
				/// </summary>
				private static SuggestionDatabase instance = new SuggestionDatabase ();
				private DispatchCallback callBack;
				/// <summary>
				/// Maps a character key to its suggestions; initQuestionList creates every key
				/// empty, and only the keys it later fills can be drawn from.
				/// </summary>
				private Dictionary<int,List<GameSuggestion>> suggestionMap = new Dictionary<int, List<GameSuggestion>> ();

				public SuggestionDatabase ()
				{

				}

				public static SuggestionDatabase getInstance ()
				{
						return instance;
				}

				public void initDatabase (MonoBehaviour mono, DispatchCallback _callBack)
				{
						// Stored before the map is built because initQuestionList ends by invoking
						// it; a null callback makes that last call throw after the map is already
						// filled.
						callBack = _callBack;
						// A second initDatabase call throws ArgumentException, because the loop in
						// initQuestionList adds key 1 again to a dictionary that already holds it.
						initQuestionList ();
				}

				/// <summary>
				/// Precondition: initDatabase has run, and character is one of the 18 keys that
				/// hold entries.
				/// </summary>
				public GameSuggestion GetRandomSuggestion (int character)
				{
						// The indexer throws KeyNotFoundException for a key outside 1 to employee
						// count plus 10.
						List<GameSuggestion> suggestionList = suggestionMap [character];
						// Random.Range with int arguments excludes its upper bound, so with three
						// entries it yields 0, 1 or 2 and every index is valid; for an empty list
						// it returns 0 and the indexing throws.
						return suggestionList [UnityEngine.Random.Range (0, suggestionList.Count)];

				}

				private void initQuestionList ()
				{
             
						// Reads the count at this moment, so EmployeeDatabase must already be
						// populated or too few keys are created.
						int employeeLen = EmployeeDatabase.getInstance ().GetEmployeeMap ().Count;
						// Creates keys 1 through employeeLen+10 inclusive; for example, 16
						// employees give keys 1 to 26, the smallest range that still holds 26, the
						// highest key filled below.
						for (int i = 1; i <= employeeLen+10; i++) {
								suggestionMap.Add (i, new List<GameSuggestion> ());
						}
						// Each entry gets a fresh GameSuggestion; without the new instance the
						// same object would be added repeatedly, and later setters would overwrite
						// earlier values in every list that holds it.
						GameSuggestion gs = new GameSuggestion ();
						gs.setMarket (7001601);
						gs.setProduct (7001602);
						gs.setDismotive (7001603);
						suggestionMap [16].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001611);
						gs.setProduct (7001612);
						gs.setDismotive (7001613);
						suggestionMap [16].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001621);
						gs.setProduct (7001622);
						gs.setDismotive (7001623);
						suggestionMap [16].Add (gs);

						// Keys are filled out of numeric order; this order only sets the position
						// of entries within a key, which the uniform random pick ignores.
						gs = new GameSuggestion ();
						gs.setMarket (7000401);
						gs.setProduct (7000402);
						gs.setDismotive (7000403);
						suggestionMap [4].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000411);
						gs.setProduct (7000412);
						gs.setDismotive (7000413);
						suggestionMap [4].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000421);
						gs.setProduct (7000422);
						gs.setDismotive (7000423);
						suggestionMap [4].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001401);
						gs.setProduct (7001402);
						gs.setDismotive (7001403);
						suggestionMap [14].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001411);
						gs.setProduct (7001412);
						gs.setDismotive (7001413);
						suggestionMap [14].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001421);
						gs.setProduct (7001422);
						gs.setDismotive (7001423);
						suggestionMap [14].Add (gs);


						gs = new GameSuggestion ();
						gs.setMarket (7000501);
						gs.setProduct (7000502);
						gs.setDismotive (7000503);
						suggestionMap [5].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000511);
						gs.setProduct (7000512);
						gs.setDismotive (7000513);
						suggestionMap [5].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000521);
						gs.setProduct (7000522);
						gs.setDismotive (7000523);
						suggestionMap [5].Add (gs);


						gs = new GameSuggestion ();
						gs.setMarket (7000301);
						gs.setProduct (7000302);
						gs.setDismotive (7000303);
						suggestionMap [3].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000311);
						gs.setProduct (7000312);
						gs.setDismotive (7000313);
						suggestionMap [3].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000321);
						gs.setProduct (7000322);
						gs.setDismotive (7000323);
						suggestionMap [3].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000201);
						gs.setProduct (7000202);
						gs.setDismotive (7000203);
						suggestionMap [2].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000211);
						gs.setProduct (7000212);
						gs.setDismotive (7000213);
						suggestionMap [2].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000221);
						gs.setProduct (7000222);
						gs.setDismotive (7000223);
						suggestionMap [2].Add (gs);


						gs = new GameSuggestion ();
						gs.setMarket (7001901);
						gs.setProduct (7001902);
						gs.setDismotive (7001903);
						suggestionMap [19].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001911);
						gs.setProduct (7001912);
						gs.setDismotive (7001913);
						suggestionMap [19].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001921);
						gs.setProduct (7001922);
						gs.setDismotive (7001923);
						suggestionMap [19].Add (gs);

						// Key 26 needs an employee count of at least 16; with 9 to 15 employees
						// this is the first Add to throw, since every earlier key is at most 19.
						gs = new GameSuggestion ();
						gs.setMarket (7002601);
						gs.setProduct (7002602);
						gs.setDismotive (7002603);
						suggestionMap [26].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7002611);
						gs.setProduct (7002612);
						gs.setDismotive (7002613);
						suggestionMap [26].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7002621);
						gs.setProduct (7002622);
						gs.setDismotive (7002623);
						suggestionMap [26].Add (gs);


						gs = new GameSuggestion ();
						gs.setMarket (7001201);
						gs.setProduct (7001202);
						gs.setDismotive (7001203);
						suggestionMap [12].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001211);
						gs.setProduct (7001212);
						gs.setDismotive (7001213);
						suggestionMap [12].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001221);
						gs.setProduct (7001222);
						gs.setDismotive (7001223);
						suggestionMap [12].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000601);
						gs.setProduct (7000602);
						gs.setDismotive (7000603);
						suggestionMap [6].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000611);
						gs.setProduct (7000612);
						gs.setDismotive (7000613);
						suggestionMap [6].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000621);
						gs.setProduct (7000622);
						gs.setDismotive (7000623);
						suggestionMap [6].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000701);
						gs.setProduct (7000702);
						gs.setDismotive (7000703);
						suggestionMap [7].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000711);
						gs.setProduct (7000712);
						gs.setDismotive (7000713);
						suggestionMap [7].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000721);
						gs.setProduct (7000722);
						gs.setDismotive (7000723);
						suggestionMap [7].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7002201);
						gs.setProduct (7002202);
						gs.setDismotive (7002203);
						suggestionMap [22].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7002211);
						gs.setProduct (7002212);
						gs.setDismotive (7002213);
						suggestionMap [22].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7002221);
						gs.setProduct (7002222);
						gs.setDismotive (7002223);
						suggestionMap [22].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001001);
						gs.setProduct (7001002);
						gs.setDismotive (7001003);
						suggestionMap [10].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001011);
						gs.setProduct (7001012);
						gs.setDismotive (7001013);
						suggestionMap [10].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001021);
						gs.setProduct (7001022);
						gs.setDismotive (7001023);
						suggestionMap [10].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001701);
						gs.setProduct (7001702);
						gs.setDismotive (7001703);
						suggestionMap [17].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001711);
						gs.setProduct (7001712);
						gs.setDismotive (7001713);
						suggestionMap [17].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001721);
						gs.setProduct (7001722);
						gs.setDismotive (7001723);
						suggestionMap [17].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001501);
						gs.setProduct (7001502);
						gs.setDismotive (7001503);
						suggestionMap [15].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001511);
						gs.setProduct (7001512);
						gs.setDismotive (7001513);
						suggestionMap [15].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001521);
						gs.setProduct (7001522);
						gs.setDismotive (7001523);
						suggestionMap [15].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001101);
						gs.setProduct (7001102);
						gs.setDismotive (7001103);
						suggestionMap [11].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001111);
						gs.setProduct (7001112);
						gs.setDismotive (7001113);
						suggestionMap [11].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001121);
						gs.setProduct (7001122);
						gs.setDismotive (7001123);
						suggestionMap [11].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001801);
						gs.setProduct (7001802);
						gs.setDismotive (7001803);
						suggestionMap [18].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001811);
						gs.setProduct (7001812);
						gs.setDismotive (7001813);
						suggestionMap [18].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7001821);
						gs.setProduct (7001822);
						gs.setDismotive (7001823);
						suggestionMap [18].Add (gs);

						// Once this last key is filled, 18 keys hold three entries each, and every
						// other key the loop created stays empty.
						gs = new GameSuggestion ();
						gs.setMarket (7000101);
						gs.setProduct (7000102);
						gs.setDismotive (7000103);
						suggestionMap [1].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000111);
						gs.setProduct (7000112);
						gs.setDismotive (7000113);
						suggestionMap [1].Add (gs);

						gs = new GameSuggestion ();
						gs.setMarket (7000121);
						gs.setProduct (7000122);
						gs.setDismotive (7000123);
						suggestionMap [1].Add (gs);
						// Runs on the same call stack as initDatabase, so the callback sees the
						// fully built map, and initDatabase does not return until the callback
						// does.
						callBack ();
				}

				/// <summary>
				/// Takes no arguments, so a listener queries the instance after being notified.
				/// </summary>
				public delegate void DispatchCallback ();
		}
}
