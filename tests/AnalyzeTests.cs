/*
 * Unit tests that drive Analyze directly with comma-split device lines and no connection, checking
 * the activity log rows, the frequency-to-bar mapping, how bar levels are kept and how marker
 * lines move the marker. The band scope cases start from one fixed set of parameters, and the
 * sweep bar is read through reflection because no public member returns it.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// UDPのテストはどれもポート50536を使うので、一つずつ実行する
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RemoteControlForAnalyze.Tests {
	public class AnalyzeTests {
		/// <summary>
		/// 中心3000kHz、スパン400(4000kHz)、ステップ10: 1000kHzから5000kHzまで、1バー40kHz
		/// </summary>
		private static Analyze NewBandScope() {
			Analyze analyze = new Analyze();
			analyze.InitializeBandScopeParameter(3000, 400, 10);
			return analyze;
		}

		[Fact]
		public void ActivityLogLineBecomesRowOfEightCellsAndOtherLinesNone() {
			Analyze analyze = new Analyze();
			ListView list = new ListView();
			// Six fields, whose last splits on slashes into five data cells, give 2 times + PID +
			// 5 = 8 cells starting at the first time; the BAND_SCOPE line must add no row.
			analyze.ShowActivityLog("AN,ACTIVITY_LOG,12:00:01,12:00:02,101,a/b/c/d/e".Split(','), list);
			analyze.ShowActivityLog("AN,BAND_SCOPE,3.000MHz,50".Split(','), list);
			Assert.Equal(8, Assert.Single(list.Items.Cast<ListViewItem>()).SubItems.Count);
			Assert.Equal("12:00:01", list.Items[0].SubItems[0].Text);
			Assert.Equal("101", list.Items[0].SubItems[2].Text);
			Assert.Equal("e", list.Items[0].SubItems[7].Text);
		}

		[Fact]
		public void FrequencyMapsToBarFromLowerToUpperEdge() {
			Analyze analyze = NewBandScope();
			// Bars are 40 kHz wide from 1000 kHz, so 4990 gives (4990-1000)/40 = 99; the upper
			// edge 5000 also maps to bar 99, and anything outside the range gives UInt32.MaxValue.
			Assert.Equal(0u, analyze.GetPositionOfBandScopeBar(1000));
			Assert.Equal(1u, analyze.GetPositionOfBandScopeBar(1040));
			Assert.Equal(99u, analyze.GetPositionOfBandScopeBar(4990));
			Assert.Equal(99u, analyze.GetPositionOfBandScopeBar(5000));
			Assert.Equal(UInt32.MaxValue, analyze.GetPositionOfBandScopeBar(999));
			Assert.Equal(UInt32.MaxValue, analyze.GetPositionOfBandScopeBar(5001));
			// Bar 25 starts at 1000 + 25*40 = 2000 kHz.
			Assert.Equal(2000u, analyze.GetFrequencyFromBarPosition(25));

			// A zero step must give UInt32.MaxValue and not a division error; MainForm ignores
			// clicks until parameters arrive for the same reason.
			Analyze zero_step = new Analyze();
			zero_step.InitializeBandScopeParameter(3000, 400, 0);
			Assert.Equal(UInt32.MaxValue, zero_step.GetPositionOfBandScopeBar(3000));
		}

		[Fact]
		public void BarKeepsHighestLevelAndSameFrequencyOverwritesAndOverHundredIsIgnored() {
			// 3000 and 3010 kHz both fall in bar 50, and the lower 40 must not replace 50, which
			// is stored as 50*24/10 = 120.
			Analyze analyze = NewBandScope();
			analyze.SetBandScopeBarLevel("AN,BAND_SCOPE,3.000MHz,50".Split(','), false);
			analyze.SetBandScopeBarLevel("AN,BAND_SCOPE,3.010MHz,40".Split(','), false);
			Assert.Equal(50u * 24 / 10, analyze.GetBandScopeBarLevel(50));
			Assert.Equal(3000u, analyze.GetBandScopeBarFrequency(50));

			analyze.SetBandScopeBarLevel("AN,BAND_SCOPE,3.020MHz,60".Split(','), false);
			Assert.Equal(60u * 24 / 10, analyze.GetBandScopeBarLevel(50));
			Assert.Equal(3020u, analyze.GetBandScopeBarFrequency(50));

			// A lower level at the same frequency as the stored peak overwrites it.
			analyze.SetBandScopeBarLevel("AN,BAND_SCOPE,3.020MHz,10".Split(','), false);
			Assert.Equal(10u * 24 / 10, analyze.GetBandScopeBarLevel(50));

			// A level of 101 is over 100 and must leave both the level and the frequency of the
			// bar unchanged.
			analyze.SetBandScopeBarLevel("AN,BAND_SCOPE,3.030MHz,101".Split(','), false);
			Assert.Equal(10u * 24 / 10, analyze.GetBandScopeBarLevel(50));
			Assert.Equal(3020u, analyze.GetBandScopeBarFrequency(50));
		}

		[Fact]
		public void MarkerLineSetsFrequencyAndMovesSweepOnlyWithMarkerStep() {
			Analyze analyze = NewBandScope();
			analyze.SetCurrentbandScopeBarPosition(10);
			// A marker line has no level field; with marker step on, the sweep bar follows the
			// marker to bar 25 (2000 kHz).
			analyze.SetBandScopeBarLevel("AN,BAND_SCOPE,2.000MHz".Split(','), true);
			Assert.Equal(2000u, analyze.GetCurrentBandScopeFrequency());
			Assert.Equal(25u, SweepPosition(analyze));

			analyze.SetBandScopeBarLevel("AN,BAND_SCOPE,4.000MHz".Split(','), false);
			Assert.Equal(4000u, analyze.GetCurrentBandScopeFrequency());
			// With marker step off, the frequency changes but the sweep stays at bar 10, and the
			// marker lines set no level at bar 25.
			Assert.Equal(10u, SweepPosition(analyze));
			Assert.Equal(0u, analyze.GetBandScopeBarLevel(25));
		}

		/// <summary>
		/// 緑のマーカーを描くバー(sweep_pos)は描画にしか出ないので、フィールドから読む
		/// </summary>
		private static uint SweepPosition(Analyze analyze) {
			// Depends on the private field name band_scope_prm and its sweep_pos field, so
			// renaming either breaks this helper.
			object prm = typeof(Analyze).GetField("band_scope_prm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(analyze);
			return (uint)prm.GetType().GetField("sweep_pos").GetValue(prm);
		}
	}
}
