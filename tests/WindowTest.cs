/*
 * Drives the child-window menus, the per-channel settings kept in m_settings, the row context menu
 * and the Window menu. Each test uses its own channel id. Menus are found by their Japanese text
 * and clicked on the form thread, and protected mouse handlers are reached by reflection.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace FC2Live.Tests
{
	public class WindowTest
	{
		[Fact]
		public void ChannelMenusClearTheLogAndToggleAutoScroll()
		{
			App.Send("201", "太郎", "一行目");
			var child = App.Child("201");
			App.Do(() => child.Activate());
			App.Do(() => App.Menu("自動スクロール(&A)").PerformClick());
			// Auto scroll starts checked, so one click unchecks it.
			Assert.False(App.Get(() => App.Menu("自動スクロール(&A)").Checked));
			App.Do(() => App.Menu("ログを消去する(&E)").PerformClick());
			Assert.Empty(App.Rows(child));
		}

		[Fact]
		public void ClosedWindowLeavesItsSettingsForTheSession()
		{
			App.Send("202", "太郎", "一行目");
			var child = App.Child("202");
			App.Do(() =>
			{
				child.Activate();
				App.Menu("グリッドライン(&G)").PerformClick();
				child.listView1.BackColor = Color.Navy;
				child.Close();
			});
			// m_settings keeps a closed window's settings by channel id for the session, even
			// without HoldSetting, so reopening restores them.
			var setting = (channelSetting)App.Form.m_settings["202"];
			Assert.True(setting.Grid);
			Assert.False(setting.HoldSetting);
			App.Send("202", "太郎", "二行目");
			var again = App.Child("202");
			Assert.True(App.Get(() => again.listView1.GridLines));
			Assert.Equal(Color.Navy, App.Get(() => again.listView1.BackColor));
		}

		// 行を選んで右クリックしたときのメニュー
		static ToolStripItem[] RowMenu(FormComment child, int row)
		{
			return App.Get(() =>
			{
				child.listView1.Items[row].Selected = true;
				typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(child.listView1, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) });
				// Read after the protected OnMouseClick has filled it, then closed so it does not
				// stay open.
				var menu = (ContextMenuStrip)App.Field(child, "contextMenuStrip1");
				menu.Close();
				return menu.Items.Cast<ToolStripItem>().ToArray();
			});
		}

		[Fact]
		public void RowMenuCopiesFollowsTheRedirectAndExtracts()
		{
			App.Send("203", "花子", "見て http://127.0.0.1:18080/r/img/a.png");
			var child = App.Child("203");
			App.Send("203", "太郎", "ほか");
			App.Wait(() => child.listView1.Items.Count == 2);
			var items = RowMenu(child, 0);
			// Long texts are shortened with "...", and the navigate item shows the link and where
			// the redirect led.
			Assert.Equal(new[] { "【花子】をコピーする", "【見て http://127.0.0.1:...】をコピーする",
				"【http://127.0.0.1:180... ⇒ http://127.0.0.1:18080/img/a.png】に移動する", "【花子】のコメントを抽出する" },
				App.Get(() => items.Select(i => i.Text).ToArray()));
			App.Do(() => items[0].PerformClick());
			Assert.Equal("花子", App.Get(() => Clipboard.GetText()));
			App.Do(() => items[3].PerformClick());
			// Extraction opens a window tagged "_" plus the channel id, listing only that user's
			// rows.
			var extract = App.Child("_203");
			Assert.Equal("花子 - 配信者203", App.Get(() => extract.Text));
			Assert.Equal(new[] { "花子" }, App.Rows(extract).Select(r => r.Split('|')[0]).ToArray());
		}

		[Theory]
		[InlineData("ttp://127.0.0.1:18080/img/b.png", "http://127.0.0.1:18080/img/b.png")]
		[InlineData("URL なし", null)]
		[InlineData("つながらない http://127.0.0.1:18099/c.png", "http://127.0.0.1:18099/c.png")]
		public void RowMenuFindsTheUrlInTheComment(string comment, string url)
		{
			App.Send("204", "太郎", comment);
			var child = App.Child("204");
			App.Wait(() => child.listView1.Items.Cast<ListViewItem>().Any(i => i.SubItems[1].Text == comment));
			// Item 2 navigates for the newest row; it is hidden when the comment has no URL.
			var navigate = RowMenu(child, App.Get(() => child.listView1.Items.Count) - 1)[2];
			Assert.Equal(url != null, App.Get(() => navigate.Available));
			if (url != null)
				Assert.Equal(url, App.Get(() => navigate.Tag));
		}

		[Fact]
		public void WindowMenuFollowsTheChildWindows()
		{
			App.Send("205", "太郎", "一行目");
			var child = App.Child("205");
			var window = App.Menu("ウィンドウ(&W)");
			// Showing the drop-down makes the menu refresh which items are enabled.
			App.Do(() => { child.Activate(); window.ShowDropDown(); window.HideDropDown(); });
			Assert.Equal("番組205 & 雑談", App.Status);
			// Arrange Icons stays disabled until a child is minimized.
			Assert.False(App.Get(() => App.Menu("アイコンの整列(&I)").Enabled));
			App.Do(() => { child.WindowState = FormWindowState.Minimized; window.ShowDropDown(); window.HideDropDown(); });
			Assert.True(App.Get(() => App.Menu("アイコンの整列(&I)").Enabled));
			Assert.True(App.Get(() => App.Menu("すべて閉じる(&C)").Enabled));
			App.Do(() => App.Menu("すべて閉じる(&C)").PerformClick());
			Assert.Empty(App.Get(() => App.Form.MdiChildren));
			// With no children left, Close All is disabled.
			Assert.False(App.Get(() => App.Menu("すべて閉じる(&C)").Enabled));
		}
	}
}
