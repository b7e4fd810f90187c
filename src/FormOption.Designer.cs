namespace FC2Live
{
	partial class FormOption
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBox_ArashiFilter = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.numericUpDown2 = new System.Windows.Forms.NumericUpDown();
			this.checkBox_TipReport = new System.Windows.Forms.CheckBox();
			this.checkBox_TipPopup = new System.Windows.Forms.CheckBox();
			this.checkBox_TipSound = new System.Windows.Forms.CheckBox();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBox_ArashiFilter
			// 
			this.checkBox_ArashiFilter.AutoSize = true;
			this.checkBox_ArashiFilter.Location = new System.Drawing.Point(12, 12);
			this.checkBox_ArashiFilter.Name = "checkBox_ArashiFilter";
			this.checkBox_ArashiFilter.Size = new System.Drawing.Size(132, 16);
			this.checkBox_ArashiFilter.TabIndex = 0;
			this.checkBox_ArashiFilter.Text = "荒らしフィルタを使う(&A)";
			this.checkBox_ArashiFilter.UseVisualStyleBackColor = true;
			this.checkBox_ArashiFilter.CheckedChanged += new System.EventHandler(this.checkBox_ArashiFilter_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(30, 38);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(173, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "フィルタを掛けるコメントの文字数";
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Enabled = false;
			this.numericUpDown1.Location = new System.Drawing.Point(220, 36);
			this.numericUpDown1.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(90, 19);
			this.numericUpDown1.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(30, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(101, 12);
			this.label2.TabIndex = 3;
			this.label2.Text = "読み上げる文字数";
			// 
			// numericUpDown2
			// 
			this.numericUpDown2.Enabled = false;
			this.numericUpDown2.Location = new System.Drawing.Point(220, 62);
			this.numericUpDown2.Maximum = new decimal(new int[] {
            -1,
            0,
            0,
            0});
			this.numericUpDown2.Name = "numericUpDown2";
			this.numericUpDown2.Size = new System.Drawing.Size(90, 19);
			this.numericUpDown2.TabIndex = 4;
			// 
			// checkBox_TipReport
			// 
			this.checkBox_TipReport.AutoSize = true;
			this.checkBox_TipReport.Location = new System.Drawing.Point(12, 96);
			this.checkBox_TipReport.Name = "checkBox_TipReport";
			this.checkBox_TipReport.Size = new System.Drawing.Size(230, 16);
			this.checkBox_TipReport.TabIndex = 5;
			this.checkBox_TipReport.Text = "チップの合計ポイントをコメントに付ける(&R)";
			this.checkBox_TipReport.UseVisualStyleBackColor = true;
			// 
			// checkBox_TipPopup
			// 
			this.checkBox_TipPopup.AutoSize = true;
			this.checkBox_TipPopup.Location = new System.Drawing.Point(12, 120);
			this.checkBox_TipPopup.Name = "checkBox_TipPopup";
			this.checkBox_TipPopup.Size = new System.Drawing.Size(170, 16);
			this.checkBox_TipPopup.TabIndex = 6;
			this.checkBox_TipPopup.Text = "チップをバルーンで知らせる(&P)";
			this.checkBox_TipPopup.UseVisualStyleBackColor = true;
			// 
			// checkBox_TipSound
			// 
			this.checkBox_TipSound.AutoSize = true;
			this.checkBox_TipSound.Location = new System.Drawing.Point(12, 144);
			this.checkBox_TipSound.Name = "checkBox_TipSound";
			this.checkBox_TipSound.Size = new System.Drawing.Size(160, 16);
			this.checkBox_TipSound.TabIndex = 7;
			this.checkBox_TipSound.Text = "チップで効果音を鳴らす(&S)";
			this.checkBox_TipSound.UseVisualStyleBackColor = true;
			// 
			// button_OK
			// 
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(154, 176);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 8;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			// 
			// button_Cancel
			// 
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(235, 176);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 9;
			this.button_Cancel.Text = "キャンセル";
			this.button_Cancel.UseVisualStyleBackColor = true;
			// 
			// FormOption
			// 
			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(324, 211);
			this.Controls.Add(this.checkBox_ArashiFilter);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numericUpDown1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.numericUpDown2);
			this.Controls.Add(this.checkBox_TipReport);
			this.Controls.Add(this.checkBox_TipPopup);
			this.Controls.Add(this.checkBox_TipSound);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.button_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormOption";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "オプション";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		public System.Windows.Forms.CheckBox checkBox_ArashiFilter;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.NumericUpDown numericUpDown2;
		public System.Windows.Forms.CheckBox checkBox_TipReport;
		public System.Windows.Forms.CheckBox checkBox_TipPopup;
		public System.Windows.Forms.CheckBox checkBox_TipSound;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Cancel;
	}
}
