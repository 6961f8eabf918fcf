/*
 * Holds a fixed table of 100 ranked rivals behind one shared instance, mapping each rank from 1 to
 * 100 to a cash amount and to an industry code. A caller runs initDatabase once. It stores the
 * callback, fills both tables, then invokes that callback synchronously before returning. After
 * that, GetRichList exposes the cash table, GetRichIndustry reads one industry code, and
 * GetOpponentCashValue returns the cash of the rank just above a given one. Cash amounts fall
 * strictly as the rank number rises, so rank 1 holds the largest.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp
{
	public class RichRankDatabase
	{
		public delegate void DispatchCallback();
		/// <summary>
		/// Set by initDatabase and invoked once both tables are filled; it is never cleared
		/// afterwards.
		/// </summary>
		private DispatchCallback  callBack;
		
		public RichRankDatabase ()
		{

		}
		
		/// <summary>
		/// Cash per rank, keyed 1 to 100. Values are ObscuredLong from the anti-cheat library,
		/// which keeps them encoded in memory and converts implicitly to long when read.
		/// </summary>
		Dictionary<int, ObscuredLong> richList = new Dictionary<int, ObscuredLong>();
        /// <summary>
        /// Industry code per rank, using the same keys 1 to 100. Codes are small integers between 1
        /// and 14, and many ranks share a code.
        /// </summary>
        Dictionary<int, int> richIndustry = new Dictionary<int, int>();
		
		/// <summary>
		/// Created eagerly, but its tables stay empty until initDatabase runs on it.
		/// </summary>
		static RichRankDatabase instance = new RichRankDatabase();
		public static RichRankDatabase getInstance(){
			return instance;
		}
		
		/// <summary>
		/// Call this once. A second call re-adds keys 1 to 100, and Dictionary.Add throws
		/// ArgumentException on the first duplicate, before the callback runs. A null _callBack
		/// lets the tables fill and then throws NullReferenceException at the Invoke.
		/// </summary>
		public void initDatabase(MonoBehaviour mono, DispatchCallback _callBack){
			this.callBack = _callBack;
			initRichList();
		}
		
		/// <summary>
		/// Returns the live dictionary, not a copy, so any change a caller makes affects every
		/// later lookup here.
		/// </summary>
		public Dictionary<int, ObscuredLong> GetRichList(){
			return this.richList;
		}

        /// <summary>
        /// Throws KeyNotFoundException for ids outside 1 to 100, or for any id before initDatabase
        /// has run.
        /// </summary>
        public int GetRichIndustry(int id)
        {
            return this.richIndustry[id];
        }

		/// <summary>
		/// Returns the cash of the next better rank. For example, rank 5 reads entry 4
		/// (60,600,000,000), and rank 101 reads entry 100 (1,000,000). Rank 1 or lower has no entry
		/// above it, so -1 is returned as a marker. Ranks above 101 have no entry and throw
		/// KeyNotFoundException.
		/// </summary>
		public long GetOpponentCashValue(int rank){
			if(rank <= 1)
				return -1;
			else
				return this.richList[rank - 1];
		}
		
		/// <summary>
		/// Keys must run without gaps from 1 to 100, because GetOpponentCashValue looks up rank
		/// minus 1. Values are kept in strictly falling order.
		/// </summary>
		void initRichList(){
			richList.Add(1, 80000000000);
			richList.Add(2, 70000000000);
			richList.Add(3, 65000000000);
			richList.Add(4, 60600000000);
			richList.Add(5, 58500000000);
			richList.Add(6, 50800000000);
			richList.Add(7, 42000000000);
			richList.Add(8, 38700000000);
			richList.Add(9, 35000000000);
			richList.Add(10, 34000000000);
			richList.Add(11, 32000000000);
			richList.Add(12, 31000000000);
			richList.Add(13, 29000000000);
			richList.Add(14, 27100000000);
			richList.Add(15, 25900000000);
			richList.Add(16, 24000000000);
			richList.Add(17, 22500000000);
			richList.Add(18, 21000000000);
			richList.Add(19, 20500000000);
			richList.Add(20, 18500000000);
			richList.Add(21, 17500000000);
			richList.Add(22, 16600000000);
			richList.Add(23, 15300000000);
			richList.Add(24, 14500000000);
			richList.Add(25, 12000000000);
			richList.Add(26, 10500000000);
			richList.Add(27, 9500000000);
			richList.Add(28, 8600000000);
			richList.Add(29, 7000000000);
			richList.Add(30, 6500000000);
			richList.Add(31, 6000000000);
			richList.Add(32, 5100000000);
			richList.Add(33, 4500000000);
			richList.Add(34, 4000000000);
			richList.Add(35, 3500000000);
			richList.Add(36, 3000000000);
			richList.Add(37, 2500000000);
			richList.Add(38, 2000000000);
			richList.Add(39, 1800000000);
			richList.Add(40, 1600000000);
			richList.Add(41, 1500000000);
			richList.Add(42, 1200000000);
			richList.Add(43, 1100000000);
			richList.Add(44, 1000000000);
			richList.Add(45, 900000000);
			richList.Add(46, 850000000);
			richList.Add(47, 750000000);
			richList.Add(48, 650000000);
			richList.Add(49, 550000000);
			richList.Add(50, 500000000);
			richList.Add(51, 450000000);
			richList.Add(52, 400000000);
			richList.Add(53, 360000000);
			richList.Add(54, 330000000);
			richList.Add(55, 320000000);
			richList.Add(56, 300000000);
			richList.Add(57, 290000000);
			richList.Add(58, 275000000);
			richList.Add(59, 270000000);
			richList.Add(60, 260000000);
			richList.Add(61, 250000000);
			richList.Add(62, 240000000);
			richList.Add(63, 230000000);
			richList.Add(64, 215000000);
			richList.Add(65, 200000000);
			richList.Add(66, 180000000);
			richList.Add(67, 150000000);
			richList.Add(68, 130000000);
			richList.Add(69, 120000000);
			richList.Add(70, 118000000);
			richList.Add(71, 110000000);
			richList.Add(72, 100000000);
			richList.Add(73, 90000000);
			richList.Add(74, 80000000);
			richList.Add(75, 75000000);
			richList.Add(76, 65000000);
			richList.Add(77, 55000000);
			richList.Add(78, 52000000);
			richList.Add(79, 50000000);
			richList.Add(80, 46000000);
			richList.Add(81, 40000000);
			richList.Add(82, 35000000);
			richList.Add(83, 30000000);
			richList.Add(84, 27000000);
			richList.Add(85, 25000000);
			richList.Add(86, 22000000);
			richList.Add(87, 20000000);
			richList.Add(88, 18000000);
			richList.Add(89, 16500000);
			richList.Add(90, 15000000);
			richList.Add(91, 13500000);
			richList.Add(92, 12000000);
			richList.Add(93, 11000000);
			richList.Add(94, 10000000);
			richList.Add(95, 9000000);
			richList.Add(96, 5000000);
			richList.Add(97, 4000000);
			richList.Add(98, 3000000);
			richList.Add(99, 1500000);
			richList.Add(100, 1000000);

            // Uses the same rank keys as the cash table, so both tables must keep the same key set
            // for a rank to resolve in each.
            richIndustry.Add(1, 1);
            richIndustry.Add(2, 9);
            richIndustry.Add(3, 4);
            richIndustry.Add(4, 1);
            richIndustry.Add(5, 1);
            richIndustry.Add(6, 1);
            richIndustry.Add(7, 4);
            richIndustry.Add(8, 11);
            richIndustry.Add(9, 1);
            richIndustry.Add(10, 1);
            richIndustry.Add(11, 12);
            richIndustry.Add(12, 4);
            richIndustry.Add(13, 4);
            richIndustry.Add(14, 2);
            richIndustry.Add(15, 9);
            richIndustry.Add(16, 1);
            richIndustry.Add(17, 2);
            richIndustry.Add(18, 4);
            richIndustry.Add(19, 4);
            richIndustry.Add(20, 12);
            richIndustry.Add(21, 3);
            richIndustry.Add(22, 1);
            richIndustry.Add(23, 1);
            richIndustry.Add(24, 2);
            richIndustry.Add(25, 12);
            richIndustry.Add(26, 9);
            richIndustry.Add(27, 12);
            richIndustry.Add(28, 4);
            richIndustry.Add(29, 10);
            richIndustry.Add(30, 12);
            richIndustry.Add(31, 6);
            richIndustry.Add(32, 4);
            richIndustry.Add(33, 2);
            richIndustry.Add(34, 1);
            richIndustry.Add(35, 11);
            richIndustry.Add(36, 8);
            richIndustry.Add(37, 8);
            richIndustry.Add(38, 9);
            richIndustry.Add(39, 12);
            richIndustry.Add(40, 12);
            richIndustry.Add(41, 3);
            richIndustry.Add(42, 5);
            richIndustry.Add(43, 4);
            richIndustry.Add(44, 13);
            richIndustry.Add(45, 6);
            richIndustry.Add(46, 13);
            richIndustry.Add(47, 6);
            richIndustry.Add(48, 13);
            richIndustry.Add(49, 5);
            richIndustry.Add(50, 5);
            richIndustry.Add(51, 6);
            richIndustry.Add(52, 6);
            richIndustry.Add(53, 6);
            richIndustry.Add(54, 5);
            richIndustry.Add(55, 6);
            richIndustry.Add(56, 6);
            richIndustry.Add(57, 5);
            richIndustry.Add(58, 6);
            richIndustry.Add(59, 5);
            richIndustry.Add(60, 5);
            richIndustry.Add(61, 5);
            richIndustry.Add(62, 5);
            richIndustry.Add(63, 6);
            richIndustry.Add(64, 13);
            richIndustry.Add(65, 13);
            richIndustry.Add(66, 5);
            richIndustry.Add(67, 6);
            richIndustry.Add(68, 6);
            richIndustry.Add(69, 5);
            richIndustry.Add(70, 14);
            richIndustry.Add(71, 10);
            richIndustry.Add(72, 5);
            richIndustry.Add(73, 6);
            richIndustry.Add(74, 6);
            richIndustry.Add(75, 6);
            richIndustry.Add(76, 6);
            richIndustry.Add(77, 6);
            richIndustry.Add(78, 10);
            richIndustry.Add(79, 6);
            richIndustry.Add(80, 13);
            richIndustry.Add(81, 6);
            richIndustry.Add(82, 10);
            richIndustry.Add(83, 3);
            richIndustry.Add(84, 6);
            richIndustry.Add(85, 5);
            richIndustry.Add(86, 7);
            richIndustry.Add(87, 10);
            richIndustry.Add(88, 5);
            richIndustry.Add(89, 6);
            richIndustry.Add(90, 10);
            richIndustry.Add(91, 10);
            richIndustry.Add(92, 6);
            richIndustry.Add(93, 9);
            richIndustry.Add(94, 7);
            richIndustry.Add(95, 10);
            richIndustry.Add(96, 6);
            richIndustry.Add(97, 10);
            richIndustry.Add(98, 5);
            richIndustry.Add(99, 14);
            richIndustry.Add(100, 5);
			
			// Runs only after both tables are complete, so the callback can read any rank from
			// either one. It runs on the caller's thread before initDatabase returns.
			this.callBack.Invoke();
		}
	}
}
