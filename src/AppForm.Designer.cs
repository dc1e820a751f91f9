using System;
using System.ComponentModel;
namespace OziApiSample
{
	public partial class AppForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.labelDatum = new System.Windows.Forms.Label();
			this.buttonLoadMap = new System.Windows.Forms.Button();
			this.labelMapPath = new System.Windows.Forms.Label();
			this.labelExePath = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.labelRunning = new System.Windows.Forms.Label();
			this.buttonCheckOzi = new System.Windows.Forms.Button();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.listBoxMouseLog = new System.Windows.Forms.ListBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.buttonResetOdometer = new System.Windows.Forms.Button();
			this.labelOdometer = new System.Windows.Forms.Label();
			this.labelPosition = new System.Windows.Forms.Label();
			this.buttonSendNMEA = new System.Windows.Forms.Button();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.labelRouteProgress = new System.Windows.Forms.Label();
			this.numericLoxoLength = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonBuildPath = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.labelNmeaString = new System.Windows.Forms.Label();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericLoxoLength)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(736, 457);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(tabControl1_Selected);
			this.tabControl1.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(tabControl1_Deselecting);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.labelDatum);
			this.tabPage1.Controls.Add(this.buttonLoadMap);
			this.tabPage1.Controls.Add(this.labelMapPath);
			this.tabPage1.Controls.Add(this.labelExePath);
			this.tabPage1.Controls.Add(this.labelVersion);
			this.tabPage1.Controls.Add(this.labelRunning);
			this.tabPage1.Controls.Add(this.buttonCheckOzi);
			this.tabPage1.Location = new System.Drawing.Point(4, 25);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(728, 428);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Common";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// labelDatum
			// 
			this.labelDatum.AutoSize = true;
			this.labelDatum.Location = new System.Drawing.Point(12, 134);
			this.labelDatum.Name = "labelDatum";
			this.labelDatum.Size = new System.Drawing.Size(20, 17);
			this.labelDatum.TabIndex = 6;
			this.labelDatum.Text = "...";
			// 
			// buttonLoadMap
			// 
			this.buttonLoadMap.Location = new System.Drawing.Point(12, 104);
			this.buttonLoadMap.Name = "buttonLoadMap";
			this.buttonLoadMap.Size = new System.Drawing.Size(103, 23);
			this.buttonLoadMap.TabIndex = 5;
			this.buttonLoadMap.Text = "Load Map";
			this.buttonLoadMap.UseVisualStyleBackColor = true;
			this.buttonLoadMap.Click += new System.EventHandler(this.buttonLoadMap_Click);
			// 
			// labelMapPath
			// 
			this.labelMapPath.AutoSize = true;
			this.labelMapPath.Location = new System.Drawing.Point(9, 83);
			this.labelMapPath.Name = "labelMapPath";
			this.labelMapPath.Size = new System.Drawing.Size(20, 17);
			this.labelMapPath.TabIndex = 4;
			this.labelMapPath.Text = "...";
			// 
			// labelExePath
			// 
			this.labelExePath.AutoSize = true;
			this.labelExePath.Location = new System.Drawing.Point(9, 66);
			this.labelExePath.Name = "labelExePath";
			this.labelExePath.Size = new System.Drawing.Size(20, 17);
			this.labelExePath.TabIndex = 3;
			this.labelExePath.Text = "...";
			// 
			// labelVersion
			// 
			this.labelVersion.AutoSize = true;
			this.labelVersion.Location = new System.Drawing.Point(9, 49);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(20, 17);
			this.labelVersion.TabIndex = 2;
			this.labelVersion.Text = "...";
			// 
			// labelRunning
			// 
			this.labelRunning.AutoSize = true;
			this.labelRunning.Location = new System.Drawing.Point(9, 32);
			this.labelRunning.Name = "labelRunning";
			this.labelRunning.Size = new System.Drawing.Size(78, 17);
			this.labelRunning.TabIndex = 1;
			this.labelRunning.Text = "Unknown...";
			// 
			// buttonCheckOzi
			// 
			this.buttonCheckOzi.Location = new System.Drawing.Point(8, 6);
			this.buttonCheckOzi.Name = "buttonCheckOzi";
			this.buttonCheckOzi.Size = new System.Drawing.Size(75, 23);
			this.buttonCheckOzi.TabIndex = 0;
			this.buttonCheckOzi.Text = "Check Ozi";
			this.buttonCheckOzi.UseVisualStyleBackColor = true;
			this.buttonCheckOzi.Click += new System.EventHandler(this.buttonCheckOzi_Click);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.panel1);
			this.tabPage2.Location = new System.Drawing.Point(4, 25);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(728, 428);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Mouse Events";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.listBoxMouseLog);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(722, 422);
			this.panel1.TabIndex = 0;
			// 
			// listBoxMouseLog
			// 
			this.listBoxMouseLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBoxMouseLog.FormattingEnabled = true;
            this.listBoxMouseLog.ItemHeight = 16;
			this.listBoxMouseLog.Location = new System.Drawing.Point(0, 0);
			this.listBoxMouseLog.Name = "listBoxMouseLog";
			this.listBoxMouseLog.Size = new System.Drawing.Size(722, 420);
			this.listBoxMouseLog.TabIndex = 3;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.labelNmeaString);
			this.tabPage3.Controls.Add(this.buttonResetOdometer);
			this.tabPage3.Controls.Add(this.labelOdometer);
			this.tabPage3.Controls.Add(this.labelPosition);
			this.tabPage3.Controls.Add(this.buttonSendNMEA);
			this.tabPage3.Location = new System.Drawing.Point(4, 25);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(728, 428);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Moving Map";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// buttonResetOdometer
			// 
			this.buttonResetOdometer.Location = new System.Drawing.Point(9, 70);
			this.buttonResetOdometer.Name = "buttonResetOdometer";
			this.buttonResetOdometer.Size = new System.Drawing.Size(75, 23);
			this.buttonResetOdometer.TabIndex = 3;
			this.buttonResetOdometer.Text = "Reset Odo";
			this.buttonResetOdometer.UseVisualStyleBackColor = true;
			this.buttonResetOdometer.Click += new System.EventHandler(this.buttonResetOdometer_Click);
			// 
			// labelOdometer
			// 
			this.labelOdometer.AutoSize = true;
			this.labelOdometer.Location = new System.Drawing.Point(8, 49);
			this.labelOdometer.Name = "labelOdometer";
			this.labelOdometer.Size = new System.Drawing.Size(20, 17);
			this.labelOdometer.TabIndex = 2;
			this.labelOdometer.Text = "...";
			// 
			// labelPosition
			// 
			this.labelPosition.AutoSize = true;
			this.labelPosition.Location = new System.Drawing.Point(8, 30);
			this.labelPosition.Name = "labelPosition";
			this.labelPosition.Size = new System.Drawing.Size(20, 17);
			this.labelPosition.TabIndex = 1;
			this.labelPosition.Text = "...";
			// 
			// buttonSendNMEA
			// 
			this.buttonSendNMEA.Location = new System.Drawing.Point(9, 4);
			this.buttonSendNMEA.Name = "buttonSendNMEA";
			this.buttonSendNMEA.Size = new System.Drawing.Size(155, 23);
			this.buttonSendNMEA.TabIndex = 0;
			this.buttonSendNMEA.Text = "Send NMEA log";
			this.buttonSendNMEA.UseVisualStyleBackColor = true;
			this.buttonSendNMEA.Click += new System.EventHandler(this.buttonSendNMEA_Click);
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.labelRouteProgress);
			this.tabPage4.Controls.Add(this.numericLoxoLength);
			this.tabPage4.Controls.Add(this.label2);
			this.tabPage4.Controls.Add(this.buttonBuildPath);
			this.tabPage4.Controls.Add(this.label1);
			this.tabPage4.Location = new System.Drawing.Point(4, 25);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(728, 428);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "Api.Tools Example";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// labelRouteProgress
			// 
			this.labelRouteProgress.AutoSize = true;
			this.labelRouteProgress.Location = new System.Drawing.Point(260, 61);
			this.labelRouteProgress.Name = "labelRouteProgress";
			this.labelRouteProgress.Size = new System.Drawing.Size(20, 17);
			this.labelRouteProgress.TabIndex = 4;
			this.labelRouteProgress.Text = "...";
			// 
			// numericLoxoLength
			// 
			this.numericLoxoLength.Location = new System.Drawing.Point(215, 28);
			this.numericLoxoLength.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.numericLoxoLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericLoxoLength.Name = "numericLoxoLength";
			this.numericLoxoLength.Size = new System.Drawing.Size(120, 22);
			this.numericLoxoLength.TabIndex = 3;
			this.numericLoxoLength.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 33);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(197, 17);
			this.label2.TabIndex = 2;
			this.label2.Text = "Length of one loxodrome (km)";
			// 
			// buttonBuildPath
			// 
			this.buttonBuildPath.Location = new System.Drawing.Point(8, 56);
			this.buttonBuildPath.Name = "buttonBuildPath";
			this.buttonBuildPath.Size = new System.Drawing.Size(235, 23);
			this.buttonBuildPath.TabIndex = 1;
			this.buttonBuildPath.Text = "Build a great circle path";
			this.buttonBuildPath.UseVisualStyleBackColor = true;
			this.buttonBuildPath.Click += new System.EventHandler(this.buttonBuildPath_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(445, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "Create waypoints named \'start\' and \'finish\' and press the build button.";
			// 
			// labelNmeaString
			// 
			this.labelNmeaString.AutoSize = true;
			this.labelNmeaString.Location = new System.Drawing.Point(171, 9);
			this.labelNmeaString.Name = "labelNmeaString";
			this.labelNmeaString.Size = new System.Drawing.Size(20, 17);
			this.labelNmeaString.TabIndex = 4;
			this.labelNmeaString.Text = "...";
			// 
			// AppForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(736, 457);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "AppForm";
			this.Text = "OziApi Example";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(AppForm_FormClosing);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.tabPage4.ResumeLayout(false);
			this.tabPage4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericLoxoLength)).EndInit();
			this.ResumeLayout(false);

		}

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Label labelMapPath;
        private System.Windows.Forms.Label labelExePath;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelRunning;
        private System.Windows.Forms.Button buttonCheckOzi;
        private System.Windows.Forms.Button buttonLoadMap;
        private System.Windows.Forms.Label labelDatum;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListBox listBoxMouseLog;
		private System.Windows.Forms.Button buttonSendNMEA;
        private System.Windows.Forms.Label labelPosition;
		private System.Windows.Forms.Button buttonResetOdometer;
        private System.Windows.Forms.Label labelOdometer;
		private System.Windows.Forms.Button buttonBuildPath;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown numericLoxoLength;
		private System.Windows.Forms.Label labelRouteProgress;
		private System.Windows.Forms.Label labelNmeaString;
		private System.Threading.AutoResetEvent waitEvent = new System.Threading.AutoResetEvent(false);
    }
}
