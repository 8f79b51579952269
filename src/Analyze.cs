/*
 * Turns received text records into on-screen displays: activity-log records become ListView rows,
 * and band-scope records become a 100-bar spectrum drawn on a PictureBox. The scope works as a
 * pipeline. InitializeBandScopeParameter fixes the frequency window and clears the bars.
 * SetBandScopeBarLevel then maps each reported frequency to a bar through
 * GetPositionOfBandScopeBar and keeps a level there. ShowBandScope paints every bar and highlights
 * the one at sweep_pos. Because all of these share band_scope_prm and band_scope_bar_prm,
 * initialization must come before any level is stored or mapped.
 */
using System;

namespace RemoteControlForAnalyze {
	/// <summary>
	/// Analyzeクラス
	/// </summary>
	class Analyze {
		// 構造体の宣言
		private struct S_BAND_SCOPE_BAR_PRM {
			public uint level;
			public uint frequency;
		};
		/// <summary>
		/// One entry per drawn bar; every loop and range check in this class assumes exactly 100
		/// entries.
		/// </summary>
		private S_BAND_SCOPE_BAR_PRM[] band_scope_bar_prm = new S_BAND_SCOPE_BAR_PRM[100];

		private struct S_BAND_SCOPE_PRM {
			public uint center_frequency;		// 中心周波数
			public uint span;					// スパン
			public uint step;					// ステップ周波数
			public uint upper_frequency;		// 上限周波数
			public uint lower_frequency;		// 下限周波数
			public uint current_frequency;		// Marker1周波数
			public uint current_bar_pos;		// 現在の位置
			public uint sweep_pos;				// Sweepの位置
		};
		/// <summary>
		/// Window shared by all band-scope methods; span holds the value already multiplied by 10
		/// in InitializeBandScopeParameter.
		/// </summary>
		private S_BAND_SCOPE_PRM band_scope_prm;

		/// <summary>
		/// Only stored and returned; nothing in this class reads it.
		/// </summary>
		private ApplicationMainMode main_mode;


		/// <summary>
		/// 行動ログを表示
		/// </summary>
		public void ShowActivityLog(string[] data, System.Windows.Forms.ListView obj) {
			string[] operation = new string[10];
			int cnt = 0;
			
			// Records whose second field is anything else are ignored.
			if(data[1] == "ACTIVITY_LOG") {	// ACTIVITY_LOG
				operation[0] = data[2];		// UTC_TIME1
				operation[1] = data[3];		// UTC_TIME2
				operation[2] = data[4];		// PID
				// Each '/' piece goes into operation[3], operation[4] and so on, so operation has
				// room for seven pieces, but only the first five reach the row.
				string[] dataArr = data[5].Split('/');	// DATA
				foreach(string ope in dataArr) {
					operation[3 + cnt] = ope;
					cnt++;
				}
				System.Windows.Forms.ListViewItem item;
				item = new System.Windows.Forms.ListViewItem(operation[0]);
				item.SubItems.Add(operation[1]);
				item.SubItems.Add(operation[2]);
				item.SubItems.Add(operation[3]);
				item.SubItems.Add(operation[4]);
				item.SubItems.Add(operation[5]);
				item.SubItems.Add(operation[6]);
				item.SubItems.Add(operation[7]);
				obj.Items.Add(item);
				// Scrolls so the newest row stays in view.
				obj.EnsureVisible(obj.Items.Count - 1);
			}
		}

		
		/// <summary>
		/// 帯域スコープ用パラメータ初期化
		/// </summary>
		public void InitializeBandScopeParameter(UInt32 center_frequency, UInt32 span, UInt32 step) {
			band_scope_prm.center_frequency = center_frequency;	//  中心周波数
			// The incoming span is scaled by 10; for example, center 1000 and span 50 give span
			// 500, lower 750 and upper 1250.
			band_scope_prm.span = span * 10;
			band_scope_prm.step = step;
			// span/2 must not exceed center_frequency, since this unsigned subtraction is not
			// checked.
			band_scope_prm.lower_frequency = center_frequency - (band_scope_prm.span / 2);
			band_scope_prm.upper_frequency = center_frequency + (band_scope_prm.span / 2);
			band_scope_prm.current_frequency = center_frequency;
			band_scope_prm.current_bar_pos = 0;
			band_scope_prm.sweep_pos = 0;
			// Clears every bar, so a new window never shows levels from the previous one.
			for(UInt32 i = 0; i < band_scope_bar_prm.Length; i++) {
				band_scope_bar_prm[i].level = 0;
				band_scope_bar_prm[i].frequency = 0;
			}
		}


		/// <summary>
		/// 指定周波数がどのバーに属するかを算出する。
		/// </summary>
		public UInt32 GetPositionOfBandScopeBar(UInt32 frequency) {
			UInt32 i;
			UInt32 hit_pos = UInt32.MaxValue;
			try {
				// Bar width is about span/100. For example, span 500 and step 5 give step_freq
				// 100, then 100*10000/100 = 10000, *5 = 50000, /10000 = 5 per bar.
				UInt32 step_freq = band_scope_prm.span / band_scope_prm.step;
				UInt32 kHz_step = ((step_freq * 10000 / 100) * band_scope_prm.step) / 10000;
				UInt32 freq = band_scope_prm.lower_frequency;
				UInt32 next_freq = freq + kHz_step;
				// Bar i covers [lower + i*width, lower + (i+1)*width); the first match wins.
				for(i = 0; i < 100; i++) {
					if((freq <= frequency) && (frequency < next_freq)) {
						hit_pos = i;
						break;
					}
					freq += kHz_step;
					// From the last bar on, the end is widened by 1 so the upper edge itself lands
					// in bar 99; for example, lower 750 and width 5 make bar 99 cover 1245 up to
					// 1250 inclusive.
					if(i < 98) {
						next_freq = freq + kHz_step;
					} else {
						next_freq = freq + kHz_step + 1;
					}
				}
			}
			catch(Exception) {
			}
			// UInt32.MaxValue means outside the window; it is also returned when step is 0,
			// because the division error is caught.
			return hit_pos;
		}
		/// <summary>
		/// 指定位置の対象周波数を取得
		/// </summary>
		public UInt32 GetFrequencyFromBarPosition(uint pos) {
			UInt32 i;
			// Same width formula as GetPositionOfBandScopeBar, but there is no catch here, so a
			// step of 0 throws to the caller.
			UInt32 step_freq = band_scope_prm.span / band_scope_prm.step;
			UInt32 kHz_step = ((step_freq * 10000 / 100) * band_scope_prm.step) / 10000;
			UInt32 freq = band_scope_prm.lower_frequency;
			// Returns lower + pos*width for pos below 100; any larger pos gives lower + 100*width.
			for(i = 0; i < 100; i++) {
				if(pos == i) {
					break;
				}
				freq += kHz_step;
			}
			return freq;
		}
		/// <summary>
		/// 帯域スコープのバー情報を設定
		/// </summary>
		public void SetBandScopeBarLevel(string[] data, bool valid_marker_step) {
			UInt32 ret;
			string freq_str;
			UInt32 befor_bar_pos;
			if(data[1] == "BAND_SCOPE") {	// BAND_SCOPE
				// Strips trailing 'M', 'H' and 'z' characters and spaces, then drops the first
				// '.'; for example "1.2345 MHz" becomes 12345. A value with no '.' makes Remove
				// throw before the try.
				freq_str = data[2].TrimEnd('M', 'H', 'z');
				freq_str = freq_str.Trim();
				freq_str = freq_str.Remove(freq_str.IndexOf("."), 1);
				// A non-numeric frequency throws out of this method, since this parse is outside
				// the try.
				befor_bar_pos = GetPositionOfBandScopeBar(UInt32.Parse(freq_str));
				try {
					// Multiplies by 2.4 with integer math; for example, 50 becomes 120. Only
					// inputs up to 100 (giving 240) pass the next check.
					ret = UInt32.Parse(data[3]) * 24 / 10;	// dBuVからピクセル位置に変換
					if((befor_bar_pos < 100) && (ret <= 240)) {
						// Within one bar, a different frequency replaces the stored level only
						// when it is higher, so each bar keeps its peak. A repeat of the stored
						// frequency always overwrites it, even with a lower level.
						if(band_scope_bar_prm[befor_bar_pos].frequency != UInt32.Parse(freq_str)) {	// 以前の値とは違う周波数
							if(band_scope_bar_prm[befor_bar_pos].level < ret) {	// 数値が大きかったら自身を更新
								band_scope_bar_prm[befor_bar_pos].level = ret;
								band_scope_bar_prm[befor_bar_pos].frequency = UInt32.Parse(freq_str);
							}
						} else {	// 同じ周波数は上書き
							band_scope_bar_prm[befor_bar_pos].level = ret;
							band_scope_bar_prm[befor_bar_pos].frequency = UInt32.Parse(freq_str);
						}
					}
					// Set even when the position is out of range (MaxValue), in which case no bar
					// is highlighted.
					band_scope_prm.sweep_pos = befor_bar_pos;
				}
				catch(Exception) {
					// Reached when the level field does not parse as a number. The frequency is
					// then taken as the marker frequency, and the highlight follows either it or
					// the stored current bar position.
					band_scope_prm.current_frequency = UInt32.Parse(freq_str);
					if(valid_marker_step) {
						band_scope_prm.sweep_pos = befor_bar_pos;
					} else {
						band_scope_prm.sweep_pos = GetCurrentBandScopeBarPosition();
					}
				}
			}
		}
		/// <summary>
		/// 帯域スコープを描画する。
		/// </summary>
		public void ShowBandScope(System.Windows.Forms.PictureBox obj) {
			UInt32 bar_width = 1;	// マーカーバーの幅
			UInt32 offset = 2;
			UInt32 pos = offset;
			UInt32 i;
			// Draws directly on the control; every call clears and repaints everything, and
			// nothing persists between calls.
			System.Drawing.Graphics g = obj.CreateGraphics();
			//布地、指定した幅と色を持つ鉛筆を作る
			System.Drawing.Pen pen1 = new System.Drawing.Pen(System.Drawing.Color.DodgerBlue, 5); // dB値をの位置を示す線の色、幅
			System.Drawing.Pen pen2 = new System.Drawing.Pen(System.Drawing.Color.SpringGreen, 5); // Markerをの位置を示す線の色、幅
			System.Drawing.Pen horizontal_line_pen = new System.Drawing.Pen(System.Drawing.Color.White, 2); // 水平線
			System.Drawing.Pen marker_pen = new System.Drawing.Pen(System.Drawing.Color.White, 5);	// Marker線
			System.Drawing.Pen kakko_pen = new System.Drawing.Pen(System.Drawing.Color.White, 1);	// カッコ線
			
			g.Clear(System.Drawing.Color.Black);
			
			// y = 240 is the zero-level baseline that the bars rise from; level 240 reaches the
			// top.
			g.DrawLine(horizontal_line_pen, 0, 242, obj.Width, 242);											// 横線（95.0dBμ）
			g.DrawLine(marker_pen, offset, obj.Height - 3 - 5, offset, obj.Height - 3);						// Marker線（1MHz）
			g.DrawLine(marker_pen, 150 + offset, obj.Height - 3 - 5, 150 + offset, obj.Height - 3);		// Marker線（2MHz）
			g.DrawLine(marker_pen, 300 + offset, obj.Height - 3 - 5, 300 + offset, obj.Height - 3);		// Marker線（3MHz）
			g.DrawLine(marker_pen, 450 + offset, obj.Height - 3 - 5, 450 + offset, obj.Height - 3);		// Marker線（4MHz）
			g.DrawLine(marker_pen, obj.Width - 5 + offset, obj.Height - 3 - 5, obj.Width - 5 + offset, obj.Height - 3);	// Marker線（5MHz）
			
			kakko_pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			g.DrawLine(kakko_pen, 0, 120, obj.Width, 120);												// カッコ線（85.0dBμ）
			g.DrawLine(kakko_pen, 150 + offset, 0, 150 + offset, obj.Height - 3);									// カッコ線
			g.DrawLine(kakko_pen, 300 + offset, 0, 300 + offset, obj.Height - 3);									// カッコ線
			g.DrawLine(kakko_pen, 450 + offset, 0, 450 + offset, obj.Height - 3);									// カッコ線

			// Each bar rises from y = 240 by its level, with a 4-pixel foot that is green for
			// sweep_pos and blue for the others.
			for (i = 0; i < 100; i++) {
				g.DrawLine(pen1, pos, 240 - band_scope_bar_prm[i].level, pos, 240);
				if(band_scope_prm.sweep_pos != i) {
					g.DrawLine(pen1, pos, 240 - 4, pos, 241);			// dBuVをの位置を示す線
				} else {
					g.DrawLine(pen2, pos, 240 - 4, pos, 241);			// Marker1をの位置を示す線
				}
				// Bar pitch is 6 px (5 px pen plus bar_width), so bars sit at x = 2, 8, …, 596,
				// and 150 px spans 25 bars.
				pos += 5 + bar_width;
			}
			pen1.Dispose();
			pen2.Dispose();
			horizontal_line_pen.Dispose();
			marker_pen.Dispose();
			kakko_pen.Dispose();
			g.Dispose();
		}

		/// <summary>
		/// 帯域スコープの周波数取得
		/// </summary>
		public UInt32 GetCurrentBandScopeFrequency() {
			return band_scope_prm.current_frequency;
		}
		/// <summary>
		/// 帯域スコープの周波数設定
		/// </summary>
		public void SetCurrentBandScopeFrequency(UInt32 frequency) {
			band_scope_prm.current_frequency = frequency;
		}

		/// <summary>
		/// 現在の帯域スコープの位置取得
		/// </summary>
		public UInt32 GetCurrentBandScopeBarPosition() {
			// Used by SetBandScopeBarLevel as the highlight position when valid_marker_step is
			// false.
			return band_scope_prm.current_bar_pos;
		}
		/// <summary>
		/// 現在の帯域スコープの位置設定
		/// </summary>
		public void SetCurrentbandScopeBarPosition(UInt32 pos) {
			band_scope_prm.current_bar_pos = pos;
		}
		
		/// <summary>
		/// 指定した位置の帯域スコープの値を取得
		/// </summary>
		public UInt32 GetBandScopeBarLevel(UInt32 pos) {
			// pos must be below 100, or the array index throws.
			return band_scope_bar_prm[pos].level;
		}
		
		/// <summary>
		/// 指定した位置の帯域スコープの周波数を取得
		/// </summary>
		/// <param name="pos">帯域スコープの位置</param>
		/// <returns>対象周波数</returns>
		public UInt32 GetBandScopeBarFrequency(UInt32 pos) {
			return band_scope_bar_prm[pos].frequency;
		}

		/// <summary>
		/// 親子クラスのアプリケーションのメインモードを設定
		/// </summary>
		/// <param name="mode">メインモード</param>
		public void SetMainMode(ApplicationMainMode mode) {
			this.main_mode = mode;
		}
		/// <summary>
		/// 親子クラスのアプリケーションのメインモードを取得
		/// </summary>
		public ApplicationMainMode GetMainMode() {
			return this.main_mode;
		}
	}
}
