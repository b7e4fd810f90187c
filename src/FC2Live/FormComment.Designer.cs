namespace FC2Live
{
	partial class FormComment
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
			this.components = new System.ComponentModel.Container();
			this.listView1 = new System.Windows.Forms.ListView();
			this.colName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.colComment = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.colTime = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ToolStripMenuItem_CopyName = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_CopyComment = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_NavigateComment = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Inspect = new System.Windows.Forms.ToolStripMenuItem();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.toolStripMenuItem_File = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_SaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Clear = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_View = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_FontSelect = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_ForeColorSelect = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_BkColorSelect = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Grid = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_AutoScroll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_HoldSetting = new System.Windows.Forms.ToolStripMenuItem();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.contextMenuStrip1.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.AllowColumnReorder = true;
			this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colComment,
            this.colTime});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.listView1.FullRowSelect = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.ShowItemToolTips = true;
			this.listView1.Size = new System.Drawing.Size(613, 310);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseClick);
			this.listView1.MouseEnter += new System.EventHandler(this.listView1_MouseEnter);
			this.listView1.MouseLeave += new System.EventHandler(this.listView1_MouseLeave);
			// 
			// colName
			// 
			this.colName.Text = "名前";
			this.colName.Width = 106;
			// 
			// colComment
			// 
			this.colComment.Text = "コメント";
			this.colComment.Width = 400;
			// 
			// colTime
			// 
			this.colTime.Text = "時刻";
			this.colTime.Width = 100;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_CopyName,
            this.ToolStripMenuItem_CopyComment,
            this.ToolStripMenuItem_NavigateComment,
            this.toolStripMenuItem_Inspect});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(153, 114);
			this.contextMenuStrip1.Text = "【{0}】をコピーする";
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// ToolStripMenuItem_CopyName
			// 
			this.ToolStripMenuItem_CopyName.Name = "ToolStripMenuItem_CopyName";
			this.ToolStripMenuItem_CopyName.Size = new System.Drawing.Size(152, 22);
			this.ToolStripMenuItem_CopyName.Click += new System.EventHandler(this.ToolStripMenuItem_CopyName_Click);
			// 
			// ToolStripMenuItem_CopyComment
			// 
			this.ToolStripMenuItem_CopyComment.Name = "ToolStripMenuItem_CopyComment";
			this.ToolStripMenuItem_CopyComment.Size = new System.Drawing.Size(152, 22);
			this.ToolStripMenuItem_CopyComment.Click += new System.EventHandler(this.ToolStripMenuItem_CopyComment_Click);
			// 
			// ToolStripMenuItem_NavigateComment
			// 
			this.ToolStripMenuItem_NavigateComment.Name = "ToolStripMenuItem_NavigateComment";
			this.ToolStripMenuItem_NavigateComment.Size = new System.Drawing.Size(152, 22);
			this.ToolStripMenuItem_NavigateComment.Click += new System.EventHandler(this.ToolStripMenuItem_NavigateComment_Click);
			// 
			// toolStripMenuItem_Inspect
			// 
			this.toolStripMenuItem_Inspect.Name = "toolStripMenuItem_Inspect";
			this.toolStripMenuItem_Inspect.Size = new System.Drawing.Size(152, 22);
			this.toolStripMenuItem_Inspect.Click += new System.EventHandler(this.ToolStripMenuItem_Inspect_Click);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_File,
            this.ToolStripMenuItem_View});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(613, 24);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Visible = false;
			// 
			// toolStripMenuItem_File
			// 
			this.toolStripMenuItem_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_SaveAs,
            this.toolStripMenuItem_Clear,
            this.toolStripSeparator2});
			this.toolStripMenuItem_File.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			this.toolStripMenuItem_File.MergeIndex = 0;
			this.toolStripMenuItem_File.Name = "toolStripMenuItem_File";
			this.toolStripMenuItem_File.Size = new System.Drawing.Size(70, 20);
			this.toolStripMenuItem_File.Text = "ファイル(&F)";
			// 
			// toolStripMenuItem_SaveAs
			// 
			this.toolStripMenuItem_SaveAs.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.toolStripMenuItem_SaveAs.MergeIndex = 0;
			this.toolStripMenuItem_SaveAs.Name = "toolStripMenuItem_SaveAs";
			this.toolStripMenuItem_SaveAs.Size = new System.Drawing.Size(219, 22);
			this.toolStripMenuItem_SaveAs.Text = "名前を付けてログを保存(&A)...";
			this.toolStripMenuItem_SaveAs.Click += new System.EventHandler(this.toolStripMenuItem_SaveAs_Click);
			// 
			// toolStripMenuItem_Clear
			// 
			this.toolStripMenuItem_Clear.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.toolStripMenuItem_Clear.MergeIndex = 1;
			this.toolStripMenuItem_Clear.Name = "toolStripMenuItem_Clear";
			this.toolStripMenuItem_Clear.Size = new System.Drawing.Size(219, 22);
			this.toolStripMenuItem_Clear.Text = "ログを消去する(&E)";
			this.toolStripMenuItem_Clear.Click += new System.EventHandler(this.toolStripMenuItem_Clear_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.toolStripSeparator2.MergeIndex = 2;
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(216, 6);
			// 
			// ToolStripMenuItem_View
			// 
			this.ToolStripMenuItem_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_FontSelect,
            this.toolStripMenuItem_ForeColorSelect,
            this.toolStripMenuItem_BkColorSelect,
            this.toolStripMenuItem_Grid,
            this.toolStripMenuItem_AutoScroll,
            this.toolStripMenuItem_HoldSetting});
			this.ToolStripMenuItem_View.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.ToolStripMenuItem_View.MergeIndex = 1;
			this.ToolStripMenuItem_View.Name = "ToolStripMenuItem_View";
			this.ToolStripMenuItem_View.Size = new System.Drawing.Size(61, 20);
			this.ToolStripMenuItem_View.Text = "表示(&V)";
			// 
			// toolStripMenuItem_FontSelect
			// 
			this.toolStripMenuItem_FontSelect.Name = "toolStripMenuItem_FontSelect";
			this.toolStripMenuItem_FontSelect.Size = new System.Drawing.Size(214, 22);
			this.toolStripMenuItem_FontSelect.Text = "フォント(&F)...";
			this.toolStripMenuItem_FontSelect.Click += new System.EventHandler(this.toolStripMenuItem_FontSelect_Click);
			// 
			// toolStripMenuItem_ForeColorSelect
			// 
			this.toolStripMenuItem_ForeColorSelect.Name = "toolStripMenuItem_ForeColorSelect";
			this.toolStripMenuItem_ForeColorSelect.Size = new System.Drawing.Size(214, 22);
			this.toolStripMenuItem_ForeColorSelect.Text = "文字色(&C)...";
			this.toolStripMenuItem_ForeColorSelect.Click += new System.EventHandler(this.toolStripMenuItem_ForeColorSelect_Click);
			// 
			// toolStripMenuItem_BkColorSelect
			// 
			this.toolStripMenuItem_BkColorSelect.Name = "toolStripMenuItem_BkColorSelect";
			this.toolStripMenuItem_BkColorSelect.Size = new System.Drawing.Size(214, 22);
			this.toolStripMenuItem_BkColorSelect.Text = "背景色(&B)...";
			this.toolStripMenuItem_BkColorSelect.Click += new System.EventHandler(this.toolStripMenuItem_BkColorSelect_Click);
			// 
			// toolStripMenuItem_Grid
			// 
			this.toolStripMenuItem_Grid.Name = "toolStripMenuItem_Grid";
			this.toolStripMenuItem_Grid.Size = new System.Drawing.Size(214, 22);
			this.toolStripMenuItem_Grid.Text = "グリッドライン(&G)";
			this.toolStripMenuItem_Grid.Click += new System.EventHandler(this.toolStripMenuItem_Grid_Click);
			// 
			// toolStripMenuItem_AutoScroll
			// 
			this.toolStripMenuItem_AutoScroll.Checked = true;
			this.toolStripMenuItem_AutoScroll.CheckOnClick = true;
			this.toolStripMenuItem_AutoScroll.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItem_AutoScroll.Name = "toolStripMenuItem_AutoScroll";
			this.toolStripMenuItem_AutoScroll.Size = new System.Drawing.Size(214, 22);
			this.toolStripMenuItem_AutoScroll.Text = "自動スクロール(&A)";
			// 
			// toolStripMenuItem_HoldSetting
			// 
			this.toolStripMenuItem_HoldSetting.Name = "toolStripMenuItem_HoldSetting";
			this.toolStripMenuItem_HoldSetting.Size = new System.Drawing.Size(214, 22);
			this.toolStripMenuItem_HoldSetting.Text = "設定を永続的に保持する(&H)";
			this.toolStripMenuItem_HoldSetting.Click += new System.EventHandler(this.toolStripMenuItem_HoldSetting_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "txt";
			this.saveFileDialog1.Filter = "テキストファイル(*.txt)|*.txt|すべてのファイル(*.*)|*.*";
			this.saveFileDialog1.OverwritePrompt = false;
			this.saveFileDialog1.SupportMultiDottedExtensions = true;
			// 
			// toolTip1
			// 
			this.toolTip1.AutomaticDelay = 0;
			this.toolTip1.AutoPopDelay = 500;
			this.toolTip1.InitialDelay = 0;
			this.toolTip1.IsBalloon = true;
			this.toolTip1.ReshowDelay = 0;
			this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.toolTip1.UseAnimation = false;
			this.toolTip1.UseFading = false;
			// 
			// FormComment
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(613, 310);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.listView1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "FormComment";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormComment_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormComment_FormClosed);
			this.Load += new System.EventHandler(this.FormComment_Load);
			this.Shown += new System.EventHandler(this.FormComment_Shown);
			this.contextMenuStrip1.ResumeLayout(false);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colComment;
        private System.Windows.Forms.ColumnHeader colTime;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_View;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_FontSelect;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ForeColorSelect;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_BkColorSelect;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Grid;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_File;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_CopyName;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_CopyComment;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_NavigateComment;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AutoScroll;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_HoldSetting;
		private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Clear;
		public System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Inspect;
	}
}
