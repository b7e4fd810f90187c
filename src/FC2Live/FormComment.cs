/*
 * Shows a live comment log in a details list view inside an MDI parent window. On Load it restores
 * per-channel display settings from the parent's m_settings table, keyed by the string in Tag, and
 * on closing it writes them back. Rows arrive through AddCommentItem, where the row's CommentInfo
 * picks the icon, and icon 6 triggers a tooltip and a sound. The context menu's Opening handler
 * stores the selected name, comment and URL in menu Tags, and the Click handlers read them back.
 * Inspect opens a child FormComment whose Tag starts with "_", so that child never saves settings.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Linq;

using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using System.Media;

namespace FC2Live
{
    public partial class FormComment : Form
	{
		/// <summary>
		/// Start time as text; it is passed to DateTime.Parse when building the default log file
		/// name, and inspect children receive it too.
		/// </summary>
		private string m_start_time;
		/// <summary>
		/// Icons are static, so every constructor call reassigns them for all open forms.
		/// </summary>
		private static Image NgIcon;
		private static Image NullIcon;
		private static Image InfoIcon;
		private static Image Fc2listIcon;
		private static Image GoldIcon;
		/// <summary>
		/// One player is shared by all forms, so Stop in any form cuts off a sound that another
		/// form started.
		/// </summary>
		private static SoundPlayer player = new SoundPlayer(Properties.Resources.coin);

		public FormComment(string time)
		{
			m_start_time = time;
            // A blank 16x16 bitmap is the fallback; if a resource load throws, the remaining loads
            // are skipped, InfoIcon and NgIcon may keep the blank, and Fc2listIcon and GoldIcon
            // may stay null.
            NullIcon = new Bitmap(16, 16);
            InfoIcon = NullIcon;
            NgIcon = NullIcon;
            try
            {
                InfoIcon = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("FC2Live.Icon.exclamation.png"));
                NgIcon = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("FC2Live.Icon.cancel.png"));
                Fc2listIcon = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("FC2Live.Icon.application_view_tile.ico"));
                GoldIcon = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("FC2Live.Icon.coins.png"));
            }
            catch { }
            finally
            {
                this.InitializeComponent();
            }
			
		}

		~FormComment()
		{
			
		}

		private void FormComment_Load(object sender, EventArgs e)
		{
			try
			{
				// Rebuilds the font in the system menu font family, using the current font's line
				// height as the new size.
				this.listView1.Font = new Font(SystemInformation.MenuFont.FontFamily, this.listView1.Font.GetHeight());
				// The insertion order fixes the ImageIndex values that AddCommentItem takes from
				// ng_flg: 0 blank, 1 and 4 Ng, 2 and 5 Fc2list, 3 Info, 6 Gold.
				ImageList il = new ImageList();
				il.Images.Add(NullIcon);
				il.Images.Add(NgIcon);
				il.Images.Add(Fc2listIcon);
                il.Images.Add(InfoIcon);
                il.Images.Add(NgIcon);
                il.Images.Add(Fc2listIcon);
                il.Images.Add(GoldIcon);
				this.listView1.SmallImageList = il;
			}
			catch
			{
			}
			Hashtable setting = ((FormMdiParent)this.MdiParent).m_settings;
			// A missing key yields null from the Hashtable, and the designer defaults then stay in
			// place.
			channelSetting cs = (channelSetting)setting[(string)this.Tag];
			if (cs != null)
			{
				this.listView1.Font = cs.Font;
				this.listView1.ForeColor = cs.ForeColor;
				this.listView1.BackColor = cs.BackColor;
				this.toolStripMenuItem_AutoScroll.Checked = cs.Scroll;
				this.toolStripMenuItem_HoldSetting.Checked = cs.HoldSetting;
				// The menu check and GridLines are set together so that the check mirrors the
				// list's state.
				this.toolStripMenuItem_Grid.Checked = cs.Grid;
				this.listView1.GridLines = cs.Grid;
			}
		}

		private void FormComment_Shown(object sender, EventArgs e)
		{
            
		}

		private void FormComment_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Inspect children carry a "_" prefix in Tag, so they skip saving, and their Load
			// finds no saved entry.
			if (((string)this.Tag).StartsWith("_")) return;
			channelSetting cs = new channelSetting();
			cs.Id = (string)this.Tag;
			cs.Name = this.Text;
			cs.Font = this.listView1.Font;
			cs.ForeColor = this.listView1.ForeColor;
			cs.BackColor = this.listView1.BackColor;
			cs.Scroll = this.toolStripMenuItem_AutoScroll.Checked;
			cs.HoldSetting = this.toolStripMenuItem_HoldSetting.Checked;
			cs.Grid = this.toolStripMenuItem_Grid.Checked;
			cs.Name = this.Text;
			cs.Id = (string)this.Tag;
			Hashtable setting = ((FormMdiParent)this.MdiParent).m_settings;
			// Replaces any earlier entry for this key, so the last form closed for a channel
			// decides what is stored.
			setting[(string)this.Tag] = cs;
		}

		private void FormComment_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				this.listView1.Items.Clear();
                this.listView1.SmallImageList.Dispose();
				this.listView1.Dispose();
			}
			catch
			{ }
			this.Icon.Dispose();
			// The parent is notified only after the list and icon have been disposed.
			GC.Collect();
			((FormMdiParent)this.MdiParent).child_form_closed(sender, e);
		}

		/// <summary>
		/// Expects lvi.Tag to hold a CommentInfo, whose ng_flg is used directly as the image index.
		/// </summary>
		public void AddCommentItem(ListViewItem lvi)
		{
			CommentInfo info = (CommentInfo)lvi.Tag;
			int imageIndex = info.ng_flg;
			lvi.ImageIndex = imageIndex;
			while (true)
			{
				try
				{
					this.listView1.Items.Add(lvi);
				}
				catch (ArgumentException)
				{
					throw;
				}
				catch
				{
					// On any failure other than ArgumentException, the oldest tenth of the rows is
					// removed and the add is retried; with 1,234 rows, 123 go. Fewer than 10 rows
					// gives t = 0, and the exception is rethrown.
					int t = this.listView1.Items.Count / 10;
					if (t == 0) throw;
					for (int i = 0; i < t; i++)
					{
						this.listView1.Items[0].Remove();
					}
					continue;
				}
				break;
			}

			// The list follows new rows only while the menu item is checked and Scroll Lock is
			// off, so Scroll Lock pauses following.
			if (this.toolStripMenuItem_AutoScroll.Checked && !Control.IsKeyLocked(Keys.Scroll))
			{
				this.listView1.EnsureVisible(this.listView1.Items.Count - 1);
			}
            // Index 6 is the Gold icon, which marks a tip comment.
            if (imageIndex == 6)
            {
                // Stopping first restarts the sound from the beginning.
                player.Stop();
                
                if (Properties.Settings.Default.TipPopup)
                {
                    this.toolTip1.Hide(this);
                    // The tooltip stays inactive while the new row is focused and the form is
                    // activated, and it is re-enabled just before Show.
                    this.toolTip1.Active = false;
                    this.listView1.EnsureVisible(this.listView1.Items.Count - 1);
                    this.listView1.Items[listView1.Items.Count - 1].Focused = true;
                    this.listView1.Select();
                    this.Activate();
                    this.toolTip1.Active = true;
                    this.toolTip1.ReshowDelay = 0;
                    this.toolTip1.ToolTipTitle = string.Format("{0}ポイント入りました。", info.tip);
                    int xx, yy;
                    xx = lvi.Position.X;
                    // Places the tip one row height plus 16 pixels above the new row; a row at y =
                    // 200 with height 18 gives yy = 166. The tip is shown for 3000 ms.
                    yy = lvi.Position.Y - (lvi.Bounds.Bottom - lvi.Bounds.Top + 16);
                    this.toolTip1.Show(
                        string.Format("チップ合計{0}ポイント", info.tip_total),
                        this,
                        xx,
                        yy,
                        3000);
                }
                if (Properties.Settings.Default.TipSound)
                {
                   player.Play();
                }
            }
            
            // Drops the CommentInfo reference once the row has been added.
            lvi.Tag = null;
		}

        private void listView1_MouseClick(object sender, MouseEventArgs e)
        {
			if (e.Button == MouseButtons.Right)
			{
				// Opening reads SelectedItems[0], so the menu relies on a row being selected.
				this.contextMenuStrip1.Show(this.listView1, e.X, e.Y);
			}
        }

		private void toolStripMenuItem_FontSelect_Click(object sender, EventArgs e)
		{
			// ShowDialog's result is ignored; on cancel the dialog still holds the font set here,
			// so the list keeps its font.
			this.fontDialog1.Font = this.listView1.Font;
			this.fontDialog1.ShowDialog(this);
			this.listView1.Font = this.fontDialog1.Font;
            this.toolStripMenuItem_Grid.Checked = this.listView1.GridLines;
		}

		private void toolStripMenuItem_ForeColorSelect_Click(object sender, EventArgs e)
		{
			// As with the font, a cancelled dialog leaves the colour as it was.
			this.colorDialog1.Color = this.listView1.ForeColor;
			this.colorDialog1.ShowDialog(this);
			this.listView1.ForeColor = this.colorDialog1.Color;
		}

		private void toolStripMenuItem_BkColorSelect_Click(object sender, EventArgs e)
		{
			this.colorDialog1.Color = this.listView1.BackColor;
			this.colorDialog1.ShowDialog(this);
			this.listView1.BackColor = this.colorDialog1.Color;
		}

		private void toolStripMenuItem_Grid_Click(object sender, EventArgs e)
		{		
			// This item has no CheckOnClick in the designer, so the handler flips the check
			// itself.
			ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
			if (tsmi.Checked)
			{
				tsmi.Checked = false;
				this.listView1.GridLines = false;
			}
			else
			{
				tsmi.Checked = true;
				this.listView1.GridLines = true;
			}
		}

		private void toolStripMenuItem_SaveAs_Click(object sender, EventArgs e)
		{
			string name = strconverter.FileableName(this.Text);
			// Appends the start time as "(yyyyMMddHHmmss)" to the sanitized window title.
			string timestamp = string.Format("({0:yyyy}{0:MM}{0:dd}{0:HH}{0:mm}{0:ss})", DateTime.Parse(this.m_start_time));
			this.saveFileDialog1.FileName = name + timestamp;
			switch (this.saveFileDialog1.ShowDialog())
			{
				case DialogResult.OK:
				case DialogResult.Yes:
					// Opens in append mode, and the designer turns off the overwrite prompt, so
					// choosing an existing file adds to it. Each row is written as name, comment
					// and time separated by tabs.
					using (StreamWriter wt = new StreamWriter(this.saveFileDialog1.FileName, true, Encoding.Default))
					{
						foreach (ListViewItem lvi in this.listView1.Items)
						{
							wt.WriteLine("{0}\t{1}\t{2}", lvi.Text, lvi.SubItems[1].Text, lvi.SubItems[2].Text);
						}
						wt.Close();
					}
					break;
				default:
					break;
			}
		}

		private void ToolStripMenuItem_NavigateComment_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menu = (ToolStripMenuItem)sender;
			// Tag holds the final URL from contextMenuStrip1_Opening, and Process.Start hands it
			// to the shell.
			using (Process p = Process.Start((string)menu.Tag))
			{
			}
		}

		private void ToolStripMenuItem_CopyComment_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menu = (ToolStripMenuItem)sender;
			string text = (string)(menu.Tag);
			// Skips empty text because Clipboard.SetText throws on null or empty strings.
			if (text != null && text.Length > 0)
			{
				Clipboard.SetText(text);
			}
		}

		private void ToolStripMenuItem_CopyName_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem menu = (ToolStripMenuItem)sender;
			string text = (string)(menu.Tag);
			if (text != null && text.Length > 0)
			{
				Clipboard.SetText(text);
			}
		}

		/// <summary>
		/// Opens a child window listing every row whose name equals the selected row's name, with
		/// its settings and View menu hidden. Any exception is discarded.
		/// </summary>
		private void ToolStripMenuItem_Inspect_Click(object sender, EventArgs e)
		{
			string name = listView1.SelectedItems[0].Text;
			try
			{
                FormComment child = new FormComment(this.m_start_time);
                child.Icon = new Icon(this.MdiParent.Icon, this.MdiParent.Icon.Size);
				child.MdiParent = this.MdiParent;
				child.Tag = "_" + this.Tag;
				child.listView1.BackColor = this.listView1.BackColor;
				child.listView1.ForeColor = this.listView1.ForeColor;
				child.listView1.GridLines = this.listView1.GridLines;
				child.listView1.SmallImageList = this.listView1.SmallImageList;
				child.toolStripMenuItem_Inspect.Visible = false;
				child.toolStripMenuItem_HoldSetting.Checked = false;
				child.toolStripMenuItem_HoldSetting.Visible = false;
				child.toolStripMenuItem_AutoScroll.Checked = false; 
				child.toolStripMenuItem_AutoScroll.Visible = false;
				child.ToolStripMenuItem_View.Visible = false;
				child.Text = name + " - " + this.Text;
				// Show runs the child's Load, which replaces the image list and font set earlier,
				// so the font is reapplied after the rows are copied.
				child.Show();
				foreach (ListViewItem lvi in listView1.Items)
				{
					if (lvi.Text.Equals(name))
					{
						ListViewItem item = child.listView1.Items.Add(lvi.Text);
						item.UseItemStyleForSubItems=true;
						item.ImageIndex = lvi.ImageIndex; 
						item.SubItems.Add(lvi.SubItems[1].Text); 
						item.SubItems.Add(lvi.SubItems[2].Text);
					}
				}
				child.listView1.Font = this.listView1.Font;
			}
			catch 
			{ }
		}

		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			ListViewItem lvi = listView1.SelectedItems[0];
			string name=lvi.Text;
			string comment = lvi.SubItems[1].Text;
			int i;
			string navigateUrl = null;
            i=comment.IndexOf("http://");
            if (i > -1)
            {
                navigateUrl = comment.Substring(i);
            }
            else
            {
                i = comment.IndexOf("ttp://");
                if (i > -1)
                {
                    navigateUrl = "h"+comment.Substring(i);
                }
                else
                {
                    i=comment.IndexOf("https://");
                    if (i > -1)
                    {
                        navigateUrl = comment.Substring(i);
                    }
                    else
                    {
                        i = comment.IndexOf("ttps://");
                        if (i > -1)
                        {
                            navigateUrl = "h"+comment.Substring(i);
                        }
                    }
                }
            }
			string relocateUrl = navigateUrl;
			this.ToolStripMenuItem_CopyName.Text = string.Format("【{0}】をコピーする", strconverter.Shorten(name, 10));
			this.ToolStripMenuItem_CopyName.Tag = name;
			this.ToolStripMenuItem_CopyComment.Text = string.Format("【{0}】をコピーする", strconverter.Shorten(comment, 20));
			this.ToolStripMenuItem_CopyComment.Tag = comment;
			this.toolStripMenuItem_Inspect.Text = string.Format("【{0}】のコメントを抽出する", strconverter.Shorten(name, 10));
			this.toolStripMenuItem_Inspect.Tag = name;
			if (navigateUrl == null)
			{
				this.ToolStripMenuItem_NavigateComment.Visible = false;
			}
			else
			{
				// Sends a synchronous HEAD request while the menu opens, and ResponseUri gives the
				// address after redirects are followed. Any failure keeps the original URL.
				try
				{
					//リダイレクト先取得
					HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(navigateUrl);
					req.Method = "HEAD";
					using (System.Net.HttpWebResponse res = (HttpWebResponse)req.GetResponse())
					{
						try
						{
							relocateUrl = res.ResponseUri.AbsoluteUri;
						}
						catch (WebException we)
						{
							if (we.Status == WebExceptionStatus.ProtocolError)
							{
								HttpWebResponse errres = (HttpWebResponse)(we.Response);
								if (errres.StatusCode == HttpStatusCode.MovedPermanently)
								{
									relocateUrl = errres.Headers["Location"];
								}
							}
						}
					}
				}
				catch
				{
				}
				this.ToolStripMenuItem_NavigateComment.Visible = true;
				// When a redirect changed the address, the label shows both the original and the
				// final URL.
				if (relocateUrl != navigateUrl)
				{
					this.ToolStripMenuItem_NavigateComment.Text = string.Format("【{0}】に移動する",
						strconverter.Shorten(navigateUrl, 20) + " ⇒ " + strconverter.Shorten(relocateUrl, 50));
				}
				else
				{
					this.ToolStripMenuItem_NavigateComment.Text = string.Format("【{0}】に移動する", strconverter.Shorten(relocateUrl, 20));
				}
				this.ToolStripMenuItem_NavigateComment.Tag = relocateUrl;
			}
		}

        private void toolStripMenuItem_Clear_Click(object sender, EventArgs e)
        {
			foreach (ListViewItem lvi in this.listView1.Items)
			{
				// Empties each row's subitems before the list itself is cleared.
				lvi.SubItems.Clear();
			}
            this.listView1.Items.Clear();
            GC.Collect();
        }
		
		private void toolStripMenuItem_HoldSetting_Click(object sender, EventArgs e)
		{
			// No CheckOnClick here either; the resulting check state is saved with the settings on
			// closing.
			ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
			if (tsmi.Checked)
			{
				tsmi.Checked = false;
			}
			else
			{
				tsmi.Checked = true;
			}
		}

		/// <summary>
		/// Empty handlers that the designer wires up.
		/// </summary>
		private void listView1_MouseEnter(object sender, EventArgs e)
		{
		}

		private void listView1_MouseLeave(object sender, EventArgs e)
		{
		}

	}
	internal static class strconverter
	{
		/// <summary>
		/// Characters that Path rejects in file names.
		/// </summary>
		static char[] invalidchars = System.IO.Path.GetInvalidFileNameChars();
		/// <summary>
		/// Maps the invalid characters that have a replacement to full-width look-alikes.
		/// </summary>
		static System.Collections.Generic.Dictionary<char, char> dic = new System.Collections.Generic.Dictionary<char, char>(){
	{'\\', '￥'},{'/','／'},{':','：'},{'*','＊'},
	{'?','？'},{'"','”'},{'<','＜'},{'>','＞'},{'|','｜'}
};

		/// <summary>
		/// Cuts a string to n characters plus "...": "abcdefghijkl" with n = 10 gives
		/// "abcdefghij...", while strings of n or fewer characters come back unchanged.
		/// </summary>
		public static string Shorten(string str, int n)
		{
			string s = str;
			if (str.Length > n)
			{
				s = str.Substring(0, n) + "...";
			}
			return s;
		}

		/// <summary>
		/// Swaps invalid characters that have a mapping and drops those that have none; "a/b:c"
		/// becomes "a／b：c".
		/// </summary>
		public static string FileableName(string name)
		{
			var chars = name.ToCharArray();
			string s = "";
			for (int i = 0; i < chars.Length; i++)
			{
				char c = chars[i];
				if (invalidchars.Contains(c))
				{
					if (dic.ContainsKey(c))
					{
						c = dic[c];
						s += c;
					}
				}
				else
				{
					s += c;
				}
			}
			return s;
		}
	}
}
