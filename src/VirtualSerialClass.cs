/*
 * Gives a COM port or a UDP socket the same line-oriented, serial-style API. Each constructor
 * picks one transport. In both cases received bytes land in the ws_rx_buff ring buffer: the port's
 * DataReceived event feeds it for COM, and a background thread started by Open feeds it for UDP.
 * Every read method drains that buffer. Writes skip the buffer and go straight out, ending with
 * CR. Callers construct, then Open, then read or write, then Close; ReadLine, ReadByte and ReadXml
 * block until data arrives.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace RemoteControlForAnalyze {
	/// <summary>
	/// 仮想シリアルポートクラス
	/// </summary>
	class VirtualSerialClass {
		/// <summary>
		/// The receive loop runs only while this is non-null; Close clears it.
		/// </summary>
		private Thread Background_Receiver = null;

		private SerialPort com_port = null;
		
		private RingBuffer ws_tx_buff = null;
		private RingBuffer ws_rx_buff = null;
		private UdpClient UdpSocket = null;
		private IPEndPoint remoteEP = null;
		/// <summary>
		/// Used both as the local bind port and as the destination port for sends.
		/// </summary>
		private int UdpPort = 50536;
		private string ipaddr = "203.0.113.5";
		
		/// <summary>
		/// コンストラクタ(COMポート使用)
		/// </summary>
		public VirtualSerialClass(string PortName, int BaudRate) {
			if(com_port != null) {
				if (com_port.IsOpen) {
					com_port.Close();
				}
			}
			// An empty name or zero baud rate creates no port, which leaves every method a no-op
			// returning null, "", 0 or false.
			if((PortName != "") && (BaudRate != 0)) {
				com_port = new SerialPort();
				com_port.PortName = PortName;
				com_port.BaudRate = BaudRate;
				com_port.NewLine = "\r";
				com_port.WriteBufferSize = 1024*1024;
				com_port.ReadBufferSize = 1024*1024;
				com_port.WriteTimeout = 2000;
				com_port.ReadTimeout = 2000;
				// 16 MiB is a power of two, as RingBuffer's index masking requires.
				ws_rx_buff = new RingBuffer(16*1024*1024);
				com_port.DataReceived += new SerialDataReceivedEventHandler(com_port_DataReceived);
			}
		}

		/// <summary>
		/// コンストラクタ(UDP使用)
		/// </summary>
		public VirtualSerialClass(string Url) {
			// Binding fails if another socket already holds this local port.
			UdpSocket = new UdpClient(UdpPort);
			
			// Receive overwrites this with each sender's address, so datagrams from any host are
			// accepted.
			remoteEP = new IPEndPoint(IPAddress.Any, UdpPort);
			
			Socket s = UdpSocket.Client;
			s.SendTimeout = 500;
			s.ReceiveTimeout = System.Threading.Timeout.Infinite;
			
			ipaddr = Url;
			
			ws_tx_buff = new RingBuffer(16*1024*1024);
			ws_rx_buff = new RingBuffer(16*1024*1024);
		}


		private void com_port_DataReceived(object sender, SerialDataReceivedEventArgs e) {
			try {
				string s = com_port.ReadExisting();
				for(int i = 0; i < s.Length; i++) {
					string u = s.Substring(i, 1);
					// Stores only the first Shift_JIS byte of each character, so a two-byte
					// character keeps just its lead byte. Bytes are silently dropped when the
					// buffer is full.
					byte[] x = Encoding.GetEncoding("shift_jis").GetBytes(u);
					ws_rx_buff.Set(x[0]);
				}
			}
			catch(Exception) {
			}
		}

		private void Background_Receiver_DoWork(object dummy){
			try {
				while (Background_Receiver != null) {
					// Blocks with no timeout. Closing the socket throws here, and the catch ends
					// the thread.
					byte[] rcvData = UdpSocket.Receive(ref remoteEP);
					foreach (byte ch in rcvData){
						bool ret = ws_rx_buff.Set(ch);
						// A full buffer also ends the thread for good.
						if (ret == false) {
							return;
						}
					}
				}
			}
			catch(Exception) {
			}
		}
		
		/// <summary>
		/// シリアルポートをOPEN状態にします。
		/// </summary>
		public void Open() {
			if(com_port != null) {
				com_port.Open();
			}
			if(UdpSocket != null) {
				// Each Open starts a fresh receiver thread, given above-normal priority so
				// datagrams are moved into the buffer promptly.
				Background_Receiver = new Thread(new ParameterizedThreadStart(Background_Receiver_DoWork));
				Background_Receiver.Priority = ThreadPriority.AboveNormal;
				Background_Receiver.Start();
			}
		}

		/// <summary>
		/// シリアルポートをCLOSE状態にします。
		/// </summary>
		public void Close() {
			if(com_port != null) {
				com_port.Close();
			}
			if(UdpSocket != null) {
				// Closing the socket unblocks the pending Receive before the thread is aborted.
				UdpSocket.Close();
				UdpSocket = null;
				if (Background_Receiver != null) {
					Background_Receiver.Abort();
					Background_Receiver = null;
				}
			}
		}
		
		/// <summary>
		/// 受信バッファを読み出します。
		/// </summary>
		public string ReadExisting() {
			// On COM, DataReceived moves the port's data into ws_rx_buff, so COM and UDP both read from it.
			if((com_port != null) || (UdpSocket != null)) {
				List<byte> rcvList = new List<byte>();
				byte data;
				// Takes all that is buffered and returns null when nothing is.
				while(ws_rx_buff.Get(out data) == true) {
					rcvList.Add(data);
				}
				if(rcvList.Count > 0) {
					// ASCII decoding turns any byte above 0x7F into '?'.
					return Encoding.ASCII.GetString(rcvList.ToArray());
				}
			}
			return null;
		}


		// １行送信
		public void WriteLine(string data) {
			try {
				if(com_port != null) {
					com_port.WriteLine(data);
				} else if(UdpSocket != null) {
					string txtDATA = data + "\r";	// CR追加
					byte[] sData = Encoding.ASCII.GetBytes(txtDATA);
					
					// Send errors and the 500 ms send timeout are swallowed, as on COM, so a
					// failed write is silent.
					UdpSocket.Send(sData, sData.Length, ipaddr, UdpPort);
				}
			}
			catch (Exception) {
			}
		}

		/// <summary>
		/// 受信済みかどうかを取得します。
		/// </summary>
		/// <returns>受信データあり：TRUE/受信データなし：FALSE</returns>
		public bool IsReceiveed() {
			bool flg = false;
			if(com_port != null) {
				if(ws_rx_buff.ExistData() != false) {
					flg = true;
				}
			}
			if(UdpSocket != null) {
				flg = ws_rx_buff.ExistData();
			}
			return flg;
		}

		/// <summary>
		/// １行を受信します。
		/// </summary>
		public string ReadLine() {
			List<byte> rcvList = new List<byte>();
			byte data;
			if(com_port != null) {
				// Spins with no timeout until CR arrives; the CR is dropped.
				while(true) {
					while (ws_rx_buff.Get(out data) == false) {
						Thread.Sleep(0);
					}
					if(data == 0x0D) {
						break;
					}
					rcvList.Add(data);
				}
				if(rcvList.Count > 0) {
					return Encoding.ASCII.GetString(rcvList.ToArray());
				}
			}
			if(UdpSocket != null) {
				try {
					// Same spin; the CR is dropped, so an empty line comes back as "".
					while(true) {
						while (ws_rx_buff.Get(out data) == false) {
							Thread.Sleep(0);
						}
						if (data == 0x0D) {
							break;
						}
						rcvList.Add(data);
					}
					if(rcvList.Count > 0) {
						return Encoding.ASCII.GetString(rcvList.ToArray());
					}
				}
				catch(Exception) {
					return "";
				}
			}
			return "";
		}
		
		/// <summary>
		/// シリアルポートから読み込まれた次のバイトを同期的に読み込みます。
		/// </summary>
		public int ReadByte() {
			byte data;
			// On COM too, read what DataReceived put in ws_rx_buff.
			if((com_port != null) || (UdpSocket != null)) {
				// Spins with no timeout until a byte arrives; with no transport it returns 0 at
				// once.
				while (ws_rx_buff.Get(out data) == false) {
					Thread.Sleep(0);
				}
				return data;
			}
			return 0;
		}

		/// <summary>
		/// Xmlを受信します。
		/// </summary>
		public XmlDocument ReadXml() {
			StringBuilder sb = new StringBuilder();
			// The first line is appended as is. The second must start with the root tag, e.g.
			// "<root a='1'>", whose name gives the closing line "</root>".
			string str = ReadLine();
			sb.Append(str);
			str = ReadLine();
			sb.Append(str);
			string[] strs = str.Split(' ', '>');
			if (strs == null) { return null; }
			if (strs.Length <= 0) { return null; }
			string EndStr = "</" + strs[0].Substring(1) + ">";
			do {
				str = ReadLine();
				sb.Append(str);
			}while(EndStr != str);
			for(int i = 0; i < sb.Length; i++) {
				short data = (short)sb[i];
				// Every character outside printable ASCII becomes '*' before parsing.
				if((data < 0x20) || (data > 0x7e)) {
					sb[i] = '*';
				}
			}
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, external DTDs and entities are never fetched.
			xmlDoc.XmlResolver = null;
			try{
				xmlDoc.LoadXml(sb.ToString());
			}
			catch (Exception) {
				// Malformed XML yields null instead of an exception.
				xmlDoc = null;
			}
			return xmlDoc;
		}
	}
	
	/// <summary>
	/// リングバッファクラス。
	/// </summary>
	class RingBuffer {
		// 読込みポインタ
		uint rp;
		// 書込みポインタ
		uint wp;
		// リングバッファのサイズ
		uint BuffSize;
		// リングバッファ変数
		byte[] buff;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public RingBuffer(uint BuffSize) {
			// BuffSize must be a power of two, because indexes wrap by masking with BuffSize-1.
			// One slot always stays empty, so at most BuffSize-1 bytes fit.
			buff = new byte[BuffSize];
			rp = 0x00000000;
			wp = 0x00000000;
			this.BuffSize = BuffSize;
		}

		/// <summary>
		/// バッファを初期化します。
		/// </summary>
		public void Clear() {
			rp = 0x00000000;
			wp = 0x00000000;
		}

		/// <summary>
		/// バッファに１BYTE追加します。
		/// </summary>
		public bool Set(byte data) {
			uint ep = wp;	// 終了ﾎﾟｲﾝﾀｰ
			uint sp = rp;	// 開始ﾎﾟｲﾝﾀｰ
			ep = (ep + 1) & (BuffSize - 1);
			// Full when the next write index would meet rp; with size 8, wp 7 and rp 0, ep wraps
			// to 0 and the byte is refused.
			if(ep != sp) {
				buff[wp] = data;
				wp = ep;	// WRITEﾎﾟｲﾝﾀｰを更新
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// バッファに指定バイト数追加します。
		/// </summary>
		public bool Sets(byte[] data, uint size) {
			uint ep = wp;	// 終了ﾎﾟｲﾝﾀｰ
			uint sp = rp;	// 開始ﾎﾟｲﾝﾀｰ
			ep = (ep + size) & (BuffSize - 1);
			// Free space is (rp - wp - 1) masked; for example, size 8, rp 2 and wp 5 give
			// (2-5-1)&7 = 4 free, so a larger block is refused whole.
			if(size <= ((sp - wp - 1) & (BuffSize - 1))) {	// 空き容量内
				for(uint i = 0; i < size; i++) {
					buff[(wp + i) & (BuffSize - 1)] = data[i];	// 追加(末尾で折り返す)
				}
				wp = ep;
				return true;
			} else {
				return false;
			}
		}

		
		public bool Get(out byte data) {
			data = 0;
			if(wp != rp) {	// ﾃﾞｰﾀ有り
				data = buff[rp];
				// Only Get moves rp and only Set or Sets move wp, so one writer thread and one
				// reader thread can share the buffer.
				rp++;
				rp &= BuffSize - 1;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// バッファ内ににデータが存在するか。
		/// </summary>
		/// <returns>データが無ければFALSEを返す。</returns>
		public bool ExistData() {
			if(rp != wp) {
				return true;
			}
			return false;
		}
	}
}
