namespace RemoteControlForAnalyze {
	partial class MainForm {
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナーで生成されたコード

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.labelPort = new System.Windows.Forms.Label();
			this.textBoxPort = new System.Windows.Forms.TextBox();
			this.labelBaudRate = new System.Windows.Forms.Label();
			this.textBoxBaudRate = new System.Windows.Forms.TextBox();
			this.labelIpAddress = new System.Windows.Forms.Label();
			this.textBoxIpAddress = new System.Windows.Forms.TextBox();
			this.buttonConnect = new System.Windows.Forms.Button();
			this.buttonActivityLog = new System.Windows.Forms.Button();
			this.buttonBandScope = new System.Windows.Forms.Button();
			this.checkBoxMarkerStep = new System.Windows.Forms.CheckBox();
			this.labelMarker = new System.Windows.Forms.Label();
			this.listViewActivityLog = new System.Windows.Forms.ListView();
			this.columnHeaderUtcTime1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderUtcTime2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderPid = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderData1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderData2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderData3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderData4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderData5 = new System.Windows.Forms.ColumnHeader();
			this.pictureBoxBandScope = new System.Windows.Forms.PictureBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxBandScope)).BeginInit();
			this.SuspendLayout();
			// 
			// labelPort
			// 
			this.labelPort.AutoSize = true;
			this.labelPort.Location = new System.Drawing.Point(12, 15);
			this.labelPort.Name = "labelPort";
			this.labelPort.Size = new System.Drawing.Size(53, 12);
			this.labelPort.TabIndex = 0;
			this.labelPort.Text = "COMポート";
			// 
			// textBoxPort
			// 
			this.textBoxPort.Location = new System.Drawing.Point(80, 12);
			this.textBoxPort.Name = "textBoxPort";
			this.textBoxPort.Size = new System.Drawing.Size(100, 19);
			this.textBoxPort.TabIndex = 1;
			this.textBoxPort.Text = "COM1";
			// 
			// labelBaudRate
			// 
			this.labelBaudRate.AutoSize = true;
			this.labelBaudRate.Location = new System.Drawing.Point(190, 15);
			this.labelBaudRate.Name = "labelBaudRate";
			this.labelBaudRate.Size = new System.Drawing.Size(53, 12);
			this.labelBaudRate.TabIndex = 2;
			this.labelBaudRate.Text = "ボーレート";
			// 
			// textBoxBaudRate
			// 
			this.textBoxBaudRate.Location = new System.Drawing.Point(272, 12);
			this.textBoxBaudRate.Name = "textBoxBaudRate";
			this.textBoxBaudRate.Size = new System.Drawing.Size(60, 19);
			this.textBoxBaudRate.TabIndex = 3;
			this.textBoxBaudRate.Text = "9600";
			// 
			// labelIpAddress
			// 
			this.labelIpAddress.AutoSize = true;
			this.labelIpAddress.Location = new System.Drawing.Point(342, 15);
			this.labelIpAddress.Name = "labelIpAddress";
			this.labelIpAddress.Size = new System.Drawing.Size(55, 12);
			this.labelIpAddress.TabIndex = 4;
			this.labelIpAddress.Text = "IPアドレス";
			// 
			// textBoxIpAddress
			// 
			this.textBoxIpAddress.Location = new System.Drawing.Point(410, 12);
			this.textBoxIpAddress.Name = "textBoxIpAddress";
			this.textBoxIpAddress.Size = new System.Drawing.Size(115, 19);
			this.textBoxIpAddress.TabIndex = 5;
			// 
			// buttonConnect
			// 
			this.buttonConnect.Location = new System.Drawing.Point(535, 10);
			this.buttonConnect.Name = "buttonConnect";
			this.buttonConnect.Size = new System.Drawing.Size(77, 23);
			this.buttonConnect.TabIndex = 6;
			this.buttonConnect.Text = "接続";
			this.buttonConnect.UseVisualStyleBackColor = true;
			this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
			// 
			// buttonActivityLog
			// 
			this.buttonActivityLog.Location = new System.Drawing.Point(12, 42);
			this.buttonActivityLog.Name = "buttonActivityLog";
			this.buttonActivityLog.Size = new System.Drawing.Size(100, 23);
			this.buttonActivityLog.TabIndex = 7;
			this.buttonActivityLog.Text = "行動ログ";
			this.buttonActivityLog.UseVisualStyleBackColor = true;
			this.buttonActivityLog.Click += new System.EventHandler(this.buttonActivityLog_Click);
			// 
			// buttonBandScope
			// 
			this.buttonBandScope.Location = new System.Drawing.Point(118, 42);
			this.buttonBandScope.Name = "buttonBandScope";
			this.buttonBandScope.Size = new System.Drawing.Size(100, 23);
			this.buttonBandScope.TabIndex = 8;
			this.buttonBandScope.Text = "帯域スコープ";
			this.buttonBandScope.UseVisualStyleBackColor = true;
			this.buttonBandScope.Click += new System.EventHandler(this.buttonBandScope_Click);
			// 
			// checkBoxMarkerStep
			// 
			this.checkBoxMarkerStep.AutoSize = true;
			this.checkBoxMarkerStep.Location = new System.Drawing.Point(230, 46);
			this.checkBoxMarkerStep.Name = "checkBoxMarkerStep";
			this.checkBoxMarkerStep.Size = new System.Drawing.Size(110, 16);
			this.checkBoxMarkerStep.TabIndex = 9;
			this.checkBoxMarkerStep.Text = "マーカーステップ";
			this.checkBoxMarkerStep.UseVisualStyleBackColor = true;
			// 
			// labelMarker
			// 
			this.labelMarker.AutoSize = true;
			this.labelMarker.Location = new System.Drawing.Point(350, 47);
			this.labelMarker.Name = "labelMarker";
			this.labelMarker.Size = new System.Drawing.Size(45, 12);
			this.labelMarker.TabIndex = 10;
			this.labelMarker.Text = "マーカー:";
			// 
			// listViewActivityLog
			// 
			this.listViewActivityLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeaderUtcTime1,
			this.columnHeaderUtcTime2,
			this.columnHeaderPid,
			this.columnHeaderData1,
			this.columnHeaderData2,
			this.columnHeaderData3,
			this.columnHeaderData4,
			this.columnHeaderData5});
			this.listViewActivityLog.FullRowSelect = true;
			this.listViewActivityLog.GridLines = true;
			this.listViewActivityLog.Location = new System.Drawing.Point(12, 74);
			this.listViewActivityLog.Name = "listViewActivityLog";
			this.listViewActivityLog.Size = new System.Drawing.Size(600, 160);
			this.listViewActivityLog.TabIndex = 11;
			this.listViewActivityLog.UseCompatibleStateImageBehavior = false;
			this.listViewActivityLog.View = System.Windows.Forms.View.Details;
			// 
			// columnHeaderUtcTime1
			// 
			this.columnHeaderUtcTime1.Text = "UTC時刻1";
			this.columnHeaderUtcTime1.Width = 90;
			// 
			// columnHeaderUtcTime2
			// 
			this.columnHeaderUtcTime2.Text = "UTC時刻2";
			this.columnHeaderUtcTime2.Width = 90;
			// 
			// columnHeaderPid
			// 
			this.columnHeaderPid.Text = "PID";
			this.columnHeaderPid.Width = 60;
			// 
			// columnHeaderData1
			// 
			this.columnHeaderData1.Text = "データ1";
			this.columnHeaderData1.Width = 70;
			// 
			// columnHeaderData2
			// 
			this.columnHeaderData2.Text = "データ2";
			this.columnHeaderData2.Width = 70;
			// 
			// columnHeaderData3
			// 
			this.columnHeaderData3.Text = "データ3";
			this.columnHeaderData3.Width = 70;
			// 
			// columnHeaderData4
			// 
			this.columnHeaderData4.Text = "データ4";
			this.columnHeaderData4.Width = 70;
			// 
			// columnHeaderData5
			// 
			this.columnHeaderData5.Text = "データ5";
			this.columnHeaderData5.Width = 70;
			// 
			// pictureBoxBandScope
			// 
			this.pictureBoxBandScope.BackColor = System.Drawing.Color.Black;
			this.pictureBoxBandScope.Location = new System.Drawing.Point(12, 242);
			this.pictureBoxBandScope.Name = "pictureBoxBandScope";
			this.pictureBoxBandScope.Size = new System.Drawing.Size(600, 250);
			this.pictureBoxBandScope.TabIndex = 12;
			this.pictureBoxBandScope.TabStop = false;
			this.pictureBoxBandScope.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxBandScope_MouseClick);
			// 
			// timer1
			// 
			this.timer1.Interval = 100;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// MainForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(624, 504);
			this.Controls.Add(this.labelPort);
			this.Controls.Add(this.textBoxPort);
			this.Controls.Add(this.labelBaudRate);
			this.Controls.Add(this.textBoxBaudRate);
			this.Controls.Add(this.labelIpAddress);
			this.Controls.Add(this.textBoxIpAddress);
			this.Controls.Add(this.buttonConnect);
			this.Controls.Add(this.buttonActivityLog);
			this.Controls.Add(this.buttonBandScope);
			this.Controls.Add(this.checkBoxMarkerStep);
			this.Controls.Add(this.labelMarker);
			this.Controls.Add(this.listViewActivityLog);
			this.Controls.Add(this.pictureBoxBandScope);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.Text = "RemoteControlForAnalyze";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxBandScope)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelPort;
		private System.Windows.Forms.TextBox textBoxPort;
		private System.Windows.Forms.Label labelBaudRate;
		private System.Windows.Forms.TextBox textBoxBaudRate;
		private System.Windows.Forms.Label labelIpAddress;
		private System.Windows.Forms.TextBox textBoxIpAddress;
		private System.Windows.Forms.Button buttonConnect;
		private System.Windows.Forms.Button buttonActivityLog;
		private System.Windows.Forms.Button buttonBandScope;
		private System.Windows.Forms.CheckBox checkBoxMarkerStep;
		private System.Windows.Forms.Label labelMarker;
		private System.Windows.Forms.ListView listViewActivityLog;
		private System.Windows.Forms.ColumnHeader columnHeaderUtcTime1;
		private System.Windows.Forms.ColumnHeader columnHeaderUtcTime2;
		private System.Windows.Forms.ColumnHeader columnHeaderPid;
		private System.Windows.Forms.ColumnHeader columnHeaderData1;
		private System.Windows.Forms.ColumnHeader columnHeaderData2;
		private System.Windows.Forms.ColumnHeader columnHeaderData3;
		private System.Windows.Forms.ColumnHeader columnHeaderData4;
		private System.Windows.Forms.ColumnHeader columnHeaderData5;
		private System.Windows.Forms.PictureBox pictureBoxBandScope;
		private System.Windows.Forms.Timer timer1;
	}
}
