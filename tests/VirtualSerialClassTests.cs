using System;
using System.Threading;
using System.Xml;
using Xunit;

namespace RemoteControlForAnalyze.Tests {
	/// <summary>
	/// UDPで127.0.0.1へ送ると、同じポートで受けるので自分の送信を受信する
	/// </summary>
	public class VirtualSerialClassTests {
		private static void OverLoopback(Action<VirtualSerialClass> check, params string[] lines) {
			VirtualSerialClass serial = new VirtualSerialClass("127.0.0.1");
			serial.Open();
			try {
				foreach(string line in lines) {
					serial.WriteLine(line);
				}
				// Waits up to 5 s for the first data, then a further 200 ms so that later lines
				// arrive too.
				for(int i = 0; i < 50 && !serial.IsReceiveed(); i++) {
					Thread.Sleep(100);
				}
				Thread.Sleep(200);	// 最後の行まで届くのを待つ
				Assert.True(serial.IsReceiveed());
				check(serial);
			}
			finally {
				// Closing in finally frees the shared port even when an assertion fails.
				serial.Close();
			}
		}

		[Fact]
		public void WriteLineIsReadBackWithoutCr() {
			OverLoopback(serial => {
				// WriteLine ends each line with CR and ReadLine strips it, so an empty line reads
				// back as "".
				Assert.Equal("AN,ACTIVITY_LOG", serial.ReadLine());
				Assert.Equal("", serial.ReadLine());
				Assert.False(serial.IsReceiveed());
			}, "AN,ACTIVITY_LOG", "");
		}

		[Fact]
		public void ReadXmlReadsToTheRootEndAndGivesNullWhenMalformed() {
			OverLoopback(serial => {
				// Reads lines up to the root's end tag; the second document leaves span unclosed,
				// yields null, and its lines are still consumed.
				XmlDocument xml = serial.ReadXml();
				Assert.Equal("3000", xml.SelectSingleNode("band_scope/center_frequency").InnerText);
				Assert.Equal("400", xml.SelectSingleNode("band_scope/span").InnerText);
				Assert.Null(serial.ReadXml());
				Assert.False(serial.IsReceiveed());
			}, "<?xml version=\"1.0\"?>", "<band_scope>", "<center_frequency>3000</center_frequency>", "<span>400</span>", "</band_scope>",
				"<?xml version=\"1.0\"?>", "<band_scope>", "<span>", "</band_scope>");
		}

		[Fact]
		public void ReadExistingTakesAllThatIsBuffered() {
			OverLoopback(serial => {
				// Returns everything buffered, CR included, and null once nothing is left.
				Assert.Equal("ABC\r", serial.ReadExisting());
				Assert.Null(serial.ReadExisting());
			}, "ABC");
		}

		[Fact]
		public void ReadByteTakesOneByte() {
			OverLoopback(serial => {
				// The CR that WriteLine appended arrives as its own byte, 0x0D.
				Assert.Equal('A', serial.ReadByte());
				Assert.Equal(0x0D, serial.ReadByte());
			}, "A");
		}
	}
}
