/*
 * End-to-end tests that drive a real MainForm through its controls, found by their designer names.
 * One test sends a device line over UDP loopback to port 50536 and waits for the timer to turn it
 * into a row; the other raises a scope click before any parameters have arrived.
 */
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RemoteControlForAnalyze.Tests {
	public class MainFormTests {
		private static T Find<T>(Form form, string name) where T : Control {
			// Searches the child controls too and takes the first match, so a misspelled name
			// throws instead of returning null.
			return (T)form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void DeviceActivityLogLineBecomesRowOverUdp() {
			MainForm form = new MainForm();
			// Shown so that PerformClick, which needs a visible and enabled button, raises Click.
			form.Show();
			Find<TextBox>(form, "textBoxIpAddress").Text = "127.0.0.1";
			Find<Button>(form, "buttonConnect").PerformClick();
			Find<Button>(form, "buttonActivityLog").PerformClick();	// ACTIVITY_LOGのエコーは読み飛ばされる
			using(UdpClient device = new UdpClient()) {
				byte[] line = Encoding.ASCII.GetBytes("AN,ACTIVITY_LOG,12:00:01,12:00:02,101,a/b/c/d/e\r");
				device.Send(line, line.Length, "127.0.0.1", 50536);
			}
			ListView list = Find<ListView>(form, "listViewActivityLog");
			// Waits up to 50 x 100 ms; DoEvents lets the form's timer tick on this thread.
			for(int i = 0; i < 50 && list.Items.Count == 0; i++) {
				Application.DoEvents();
				Thread.Sleep(100);
			}
			form.Close();	// 接続も閉じる
			Assert.Single(list.Items.Cast<ListViewItem>());
			Assert.Equal("101", list.Items[0].SubItems[2].Text);
			Assert.Equal("e", list.Items[0].SubItems[7].Text);
		}

		[Fact]
		public void ClickOnBandScopeBeforeItsParametersIsIgnored() {
			using(MainForm form = new MainForm()) {
				Label label = Find<Label>(form, "labelMarker");
				string before = label.Text;
				// MouseClick is raised through the protected OnMouseClick; X=300 maps to bar 50,
				// which is in range, so only the missing parameters can stop the label changing.
				typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(Find<PictureBox>(form, "pictureBoxBandScope"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 300, 100, 0) });
				Assert.Equal(before, label.Text);
			}
		}
	}
}
