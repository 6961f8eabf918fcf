/*
 * Holds a fixed, in-code set of quiz questions grouped under integer keys and hands out a random
 * question for a requested key. A single static instance is created when the class is first used,
 * and callers fetch it with getInstance. They must then call initDatabase once; it stores the
 * callback, fills the map through initQuestionList and fires the callback synchronously when
 * loading ends. GetRandomQuestion reads the shared questionMap afterwards and picks uniformly from
 * the list under the given key. Only key 1 receives questions here, while the other thirteen keys
 * are created with empty lists.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using AssemblyCSharp;
using DataObject;
using UnityEngine;


namespace AssemblyCSharp
{
	/// <summary>
	/// No constructor is declared, so the implicit public one lets code build further instances
	/// with new; each would have its own empty map and callback, separate from the shared static
	/// one.
	/// </summary>
	public class QuestionDatabase
	{
		/// <summary>
		/// Stored by initDatabase and invoked once, as the last step of initQuestionList, so the
		/// caller learns when the map is filled. It is never checked for null, so a null callback
		/// makes loading throw after every question has already been added.
		/// </summary>
		private QuestionDatabase.DispatchCallback callBack;
		
		// cache
		private Dictionary<int, List<GameQuestion>> questionMap = new Dictionary<int, List<GameQuestion>>();

		/// <summary>
		/// Takes no arguments and returns nothing: the only signal it carries is that loading has
		/// finished.
		/// </summary>
		public delegate void DispatchCallback();
		
		/// <summary>
		/// Instance
		/// </summary>
		static QuestionDatabase instance = new QuestionDatabase();

		/// <summary>
		/// Returns the one instance built by the static initializer, so every caller shares the
		/// same questionMap and callback; the instance exists whether or not initDatabase has run
		/// yet.
		/// </summary>
		public static QuestionDatabase getInstance()
		{
			return instance;
		}
		
		/// <summary>
		/// Init the database
		/// </summary>
		public void initDatabase( MonoBehaviour mono, DispatchCallback _callBack){
			// The callback must be stored before initQuestionList runs, because that method calls
			// it as its final step.
			this.callBack = _callBack;
			// Must run only once per instance: a second call re-adds key 1, and Dictionary.Add
			// throws ArgumentException on that duplicate key before any question is added or the
			// callback fires.
			initQuestionList();
		}

		/// <summary>
		/// Gets the random question.
		/// </summary>
		/// <returns>The random question.</returns>
		public DataObject.GameQuestion GetRandomQuestion(int type)
		{
			// The indexer throws KeyNotFoundException for a key outside 1 to 14, or for any key
			// before initDatabase has run.
			List<GameQuestion> list = questionMap[type];
			// The int overload of Random.Range excludes its upper bound, so with the 55 entries
			// under key 1 the index falls in 0 to 54 and each entry has equal odds. For a key
			// whose list is empty, Range(0, 0) yields 0 and list[0] throws
			// ArgumentOutOfRangeException, so with the data loaded here only key 1 can be drawn
			// from.
			return list[UnityEngine.Random.Range(0, list.Count)];
		}
		
		/// <summary>
		/// Inits the question list.
		/// </summary>
		private void initQuestionList(){
			// All fourteen keys are created before any question is added, so the
			// questionMap[1].Add calls below always find their list and GetRandomQuestion finds
			// every key from 1 to 14.
			this.questionMap.Add(1, new List<GameQuestion>()); // super
			this.questionMap.Add(2, new List<GameQuestion>());// rare
			this.questionMap.Add(3, new List<GameQuestion>());// color
			this.questionMap.Add(4, new List<GameQuestion>());// flip
			this.questionMap.Add(5, new List<GameQuestion>());// shuffle
			this.questionMap.Add(6, new List<GameQuestion>());// random
			this.questionMap.Add(7, new List<GameQuestion>());// rarecolor
			this.questionMap.Add(8, new List<GameQuestion>());// superrare
			this.questionMap.Add(9, new List<GameQuestion>());// supercolor
			this.questionMap.Add(10, new List<GameQuestion>());// sheldon
			this.questionMap.Add(11, new List<GameQuestion>());// amy
			this.questionMap.Add(12, new List<GameQuestion>());// penny
			this.questionMap.Add(13, new List<GameQuestion>());// howard
			this.questionMap.Add(14, new List<GameQuestion>());// raj
			            
			// super
			GameQuestion question =  new GameQuestion();
			// Each entry sets three fields: a text id, an image id and an answer id. Text ids rise
			// by one from 901001, the image id is 1 for every entry, and answer ids lie between 1
			// and 3.
			question.setQuestionTextId((ObscuredInt)901001);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			// Entries keep their insertion order, so this first one sits at index 0 of key 1's
			// list.
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901002);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)1);
			questionMap[1].Add(question);
			
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901003);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901004);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901005);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901006);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)1);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901007);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
		
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901008);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901009);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)1);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901010);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)1);
			// Because text ids rise by one in insertion order, an entry's index is its last three
			// digits minus one: 901010 lands at index 9. Inserting a block out of order breaks
			// that mapping.
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901011);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901012);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901013);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901014);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901015);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)1);
			questionMap[1].Add(question);
			
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901016);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901017);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901018);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901019);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901020);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901021);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901022);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901023);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)1);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901024);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)1);
			// Adding a question only takes another block like this one; GetRandomQuestion reads
			// list.Count on each call, so a new entry joins the draw without further changes.
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901025);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901026);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)1);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901027);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901028);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901029);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901030);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901031);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)1);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901032);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901033);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901034);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901035);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901036);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901037);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901038);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901039);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)1);
			// Nothing is removed when a question is drawn, so draws are with replacement and two
			// calls in a row can return the same entry.
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901040);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901041);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)1);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901042);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901043);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)1);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901044);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901045);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901046);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901047);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901048);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)1);
			questionMap[1].Add(question);
			
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901049);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)1);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901050);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901051);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)1);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901052);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901053);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)3);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901054);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)1);
			questionMap[1].Add(question);
			// super
			question =  new GameQuestion();
			question.setQuestionTextId((ObscuredInt)901055);
			question.setQuestionImageId((ObscuredInt)1);
			question.setAnswerId((ObscuredInt)2);
			// The 55th and last entry for key 1, at index 54, which is also the highest index
			// Random.Range can produce for this list.
			questionMap[1].Add(question);
			
			
			// Runs synchronously inside initDatabase, after every key and question is in place, so
			// code in the callback can call GetRandomQuestion(1) at once. Any exception the
			// callback throws propagates out of initDatabase, although the map stays filled.
			callBack();
		}
	}
}
