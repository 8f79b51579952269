/*
 * Connects to a device over a COM port or UDP, sends it mode and marker commands, and polls its
 * replies with a 100 ms timer to fill the activity log list or draw the band scope. The non-null
 * serial field marks the connected state. The band_scope_xml_pending flag makes the first reply
 * after BAND_SCOPE be read as an XML parameter document rather than as a comma line. Only after
 * those parameters arrive are scope clicks turned into frequencies, through the shared Analyze
 * instance.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace RemoteControlForAnalyze {
	/// <summary>
	/// メインウィンドウ
	/// </summary>
	public partial class MainForm : Form {
		/// <summary>
		/// Null while disconnected; the connect button and every send test this instead of a
		/// separate flag.
		/// </summary>
		private VirtualSerialClass serial = null;
		/// <summary>
		/// Keeps the mode and the band scope state across connections, so it outlives serial.
		/// </summary>
		private Analyze analyze = new Analyze();
		// BAND_SCOPE送信後、次の受信はXMLの応答
		private bool band_scope_xml_pending = false;
		// 帯域スコープのパラメータ受信済み(それまではステップが0で、バーの周波数を求められない)
		private bool band_scope_initialized = false;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MainForm() {
			InitializeComponent();
		}

		/// <summary>
		/// 接続／切断
		/// </summary>
		private void buttonConnect_Click(object sender, EventArgs e) {
			if(serial != null) {
				Disconnect();
				return;
			}
			try {
				// A non-empty IP address selects UDP and the port and baud boxes are ignored; a
				// baud rate that is not a number throws and lands in the catch like a failed Open.
				if(textBoxIpAddress.Text != "") {
					serial = new VirtualSerialClass(textBoxIpAddress.Text);	// UDP
				} else {
					serial = new VirtualSerialClass(textBoxPort.Text, int.Parse(textBoxBaudRate.Text));	// COMポート
				}
				serial.Open();
			}
			catch(Exception ex) {
				// Leaves the form disconnected, so the next click tries to connect again.
				serial = null;
				MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			buttonConnect.Text = "切断";
			// The timer only starts after a successful Open, so timer1_Tick can rely on serial
			// being non-null.
			timer1.Start();
		}

		/// <summary>
		/// 受信を止めて接続を閉じる
		/// </summary>
		private void Disconnect() {
			// Stops ticks before serial is nulled, so no later tick reads a closed connection.
			timer1.Stop();
			serial.Close();
			serial = null;
			// Drops a pending BAND_SCOPE request so the next connection does not read its first
			// line as XML.
			band_scope_xml_pending = false;
			buttonConnect.Text = "接続";
		}

		/// <summary>
		/// 行動ログ
		/// </summary>
		private void buttonActivityLog_Click(object sender, EventArgs e) {
			// The mode changes even while disconnected; the command is only sent when connected.
			analyze.SetMainMode(ApplicationMainMode.ActivityLog);
			if(serial != null) {
				serial.WriteLine("ACTIVITY_LOG");
			}
		}

		/// <summary>
		/// 帯域スコープ
		/// </summary>
		private void buttonBandScope_Click(object sender, EventArgs e) {
			analyze.SetMainMode(ApplicationMainMode.BandScope);
			if(serial != null) {
				// Set before sending so the reply, however soon it arrives, is read as XML.
				band_scope_xml_pending = true;
				serial.WriteLine("BAND_SCOPE");
			}
		}

		/// <summary>
		/// 受信処理
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e) {
			// Drains everything received since the last tick, not just one line.
			while(serial.IsReceiveed()) {
				if(band_scope_xml_pending) {
					// Cleared first, so a malformed reply is consumed once and later lines are
					// read as normal.
					band_scope_xml_pending = false;
					XmlDocument xml = serial.ReadXml();
					if(xml != null) {	// 不正なXMLはパラメータをそのまま
						analyze.InitializeBandScopeParameter(
							UInt32.Parse(xml.SelectSingleNode("band_scope/center_frequency").InnerText),
							UInt32.Parse(xml.SelectSingleNode("band_scope/span").InnerText),
							UInt32.Parse(xml.SelectSingleNode("band_scope/step").InnerText));
						// Nothing in this form sets it back to false, so after a disconnect clicks
						// keep using the last parameters.
						band_scope_initialized = true;
					}
					analyze.ShowBandScope(pictureBoxBandScope);
					continue;
				}
				string[] data = serial.ReadLine().Split(',');
				// A command echo such as ACTIVITY_LOG has no comma and splits to one field.
				if(data.Length < 2) {	// 空行、エコー、応答は読み飛ばす
					continue;
				}
				// The line goes to the current mode's handler, whatever kind of line it is.
				switch(analyze.GetMainMode()) {
				case ApplicationMainMode.ActivityLog:
					analyze.ShowActivityLog(data, listViewActivityLog);
					break;
				case ApplicationMainMode.BandScope:
					analyze.SetBandScopeBarLevel(data, checkBoxMarkerStep.Checked);
					analyze.ShowBandScope(pictureBoxBandScope);
					labelMarker.Text = "マーカー: " + analyze.GetCurrentBandScopeFrequency() + "kHz";
					break;
				}
			}
		}

		/// <summary>
		/// 帯域スコープのクリックでバーを選択
		/// </summary>
		private void pictureBoxBandScope_MouseClick(object sender, MouseEventArgs e) {
			// For example X=300 gives 301/6 = 50; X=599 gives 100 and is rejected as past the last
			// of the 100 bars.
			UInt32 pos = (UInt32)(e.X + 1) / 6;	// バーはx=2から6px間隔
			if((pos >= 100) || !band_scope_initialized) {
				return;
			}
			analyze.SetCurrentbandScopeBarPosition(pos);
			UInt32 frequency = analyze.GetFrequencyFromBarPosition(pos);
			analyze.SetCurrentBandScopeFrequency(frequency);
			if(serial != null) {
				serial.WriteLine("MARKER," + frequency);
			}
			// The stored level is the received value times 24/10, so a received 50 is stored as
			// 120 and shown as 120*10/24 = 50.
			labelMarker.Text = "マーカー: " + frequency + "kHz  ピーク: " + analyze.GetBandScopeBarFrequency(pos) + "kHz "
				+ (analyze.GetBandScopeBarLevel(pos) * 10 / 24) + "dBμV";
			analyze.ShowBandScope(pictureBoxBandScope);
		}

		/// <summary>
		/// ウィンドウを閉じたら接続も閉じる
		/// </summary>
		private void MainForm_FormClosed(object sender, FormClosedEventArgs e) {
			// Closing while connected stops the timer and frees the port.
			if(serial != null) {
				Disconnect();
			}
		}
	}
}
