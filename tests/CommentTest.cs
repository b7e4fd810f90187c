/*
 * Exercises the comment path from end to end. Each test sends JSON through App.Send to its own
 * channel id, waits for that channel's window, and checks rows, title, status bar, speech buffer
 * or files. The ids differ because the form and its windows persist across tests, and the expected
 * titles come from the answers Service builds.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Xunit;

namespace FC2Live.Tests
{
	public class CommentTest
	{
		/// <summary>
		/// The time column shown for live comments, in local time; replayed logs show the full date
		/// instead.
		/// </summary>
		static readonly string Time = string.Format("{0:HH}:{0:mm}:{0:ss}", App.SentAt);

		[Fact]
		public void FirstCommentOpensTheChannelWindowAndLaterOnesJoinIt()
		{
			// The "&amp;" entity is expected to show as "&" in the row.
			App.Send("101", "太郎", "こんにちは &amp; よろしく");
			var child = App.Child("101");
			Assert.Equal("配信者101", App.Get(() => child.Text));
			// The status bar shows the program title from the member API, also decoded.
			Assert.Equal("番組101 & 雑談", App.Status);
			// ng 1 is expected to show icon 1, where a plain comment gets icon 0.
			App.Send("101", "花子", "NG", 1);
			App.Wait(() => child.listView1.Items.Count == 2);
			Assert.Equal(new[] { "太郎|こんにちは & よろしく|" + Time + "|0", "花子|NG|" + Time + "|1" }, App.Rows(child));
			// A single match proves the second comment joined the existing window and did not open
			// another.
			Assert.Single(App.Get(() => App.Form.MdiChildren.Where(f => (string)f.Tag == "101").ToArray()));
		}

		[Fact]
		public void NamelessOpenChatAndMissingChannels()
		{
			// Service answers status 0 for ids starting with 0, so no window is expected; the id
			// is still requested.
			App.Send("0999", "太郎", "配信なし");
			App.Send("901", "太郎", "名前なし");
			var nameless = App.Child("901");
			Assert.Equal("名無し", App.Get(() => nameless.Text));
			// This eight-digit id is expected to skip the member API and open as an open chat.
			App.Send("10000001", "太郎", "オープン");
			var openChat = App.Child("10000001");
			Assert.Equal("オープンチャット", App.Get(() => openChat.Text));
			Assert.DoesNotContain(Service.Requests, r => r.Contains("streamid=10000001"));
			Assert.Contains(Service.Requests, r => r.Contains("streamid=0999"));
			Assert.DoesNotContain(App.Get(() => App.Form.MdiChildren), f => (string)f.Tag == "0999");
		}

		[Fact]
		public void TipsGetTheCoinIconAndTheTotal()
		{
			// ng 0 and 3 are both expected to get coin icon 6 with the total appended, while ng 1
			// keeps icon 1 and no total.
			App.Send("102", "太郎", "チップ", 0, 100, 500);
			var child = App.Child("102");
			App.Send("102", "太郎", "再生チップ", 3, 100, 600);
			App.Send("102", "太郎", "NGチップ", 1, 100, 700);
			App.Wait(() => child.listView1.Items.Count == 3);
			var rows = App.Rows(child);
			Assert.Contains("太郎|チップ(合計500ポイント)|" + Time + "|6", rows);
			Assert.Contains("太郎|再生チップ(合計600ポイント)|" + Time + "|6", rows);
			Assert.Contains("太郎|NGチップ|" + Time + "|1", rows);
			// The balloon title names the single tip of 100, not the running total.
			Assert.Equal("100ポイント入りました。", App.Get(() => ((System.Windows.Forms.ToolTip)App.Field(child, "toolTip1")).ToolTipTitle));
		}

		[Fact]
		public void AnItemOfAnotherListIsRefusedWithoutDroppingRows()
		{
			App.Send("106", "太郎", "一行目");
			var child = App.Child("106");
			App.Wait(() => child.listView1.Items.Count == 1);
			// Adding the item to another ListView first makes it belong there, so adding it to the
			// child throws.
			var item = new ListViewItem("花子") { Tag = new CommentInfo() };
			new ListView().Items.Add(item);
			// 行を消しても入らない項目で、UI スレッドが止まらず行も消えない
			var call = child.BeginInvoke((Action)(() =>
			{
				for (int i = 0; i < 10; i++)
					child.AddCommentItem(new ListViewItem("太郎") { Tag = new CommentInfo() });
				Assert.Throws<ArgumentException>(() => child.AddCommentItem(item));
			}));
			// The five-second limit catches a UI thread that never returns, and EndInvoke rethrows
			// any assertion failure from inside.
			Assert.True(call.AsyncWaitHandle.WaitOne(5000));
			child.EndInvoke(call);
			// The ten added rows plus the first remain, so the refused item removed nothing.
			Assert.Equal(11, App.Get(() => child.listView1.Items.Count));
		}

		[Fact]
		public void CommentsAreReadAloudAndTheSpamFilterDropsRepeats()
		{
			// A nonzero length turns the filter on. The finally resets it to 0 because all tests
			// share these settings.
			Properties.Settings.Default.CommentLength = 5;
			try
			{
				App.Send("103", "太郎", "一つ目の長いコメント");
				var child = App.Child("103");
				App.Send("103", "太郎", "二つ目の長いコメント");
				App.Wait(() => child.listView1.Items.Count == 2);
			}
			finally
			{
				Properties.Settings.Default.CommentLength = 0;
			}
			Assert.Contains("一つ目の長いコメント", App.Talk);
			// Same user and both over five characters, so the second is treated as spam and is not
			// read aloud, though it is still listed.
			Assert.DoesNotContain("二つ目の長いコメント", App.Talk);
		}

		[Fact]
		public void RedirectPortGetsTheRawJsonInsteadOfTalk()
		{
			// Port 0 lets the system choose a free port, which is then handed to the form.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			// Set as a string; the empty string in the finally turns forwarding off again.
			App.Field(App.Form, "RedirectPort", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
			try
			{
				// The forwarded bytes must equal the sent JSON, read until the form closes the
				// connection.
				string json = App.Send("104", "太郎", "転送されるコメント");
				using (var client = listener.AcceptTcpClient())
				using (var reader = new StreamReader(client.GetStream(), Encoding.UTF8))
					Assert.Equal(json, reader.ReadToEnd());
				// Waiting for the window puts the speech check after the comment was handled.
				App.Child("104");
			}
			finally
			{
				App.Field(App.Form, "RedirectPort", "");
				listener.Stop();
			}
			Assert.DoesNotContain("転送されるコメント", App.Talk);
		}

		[Fact]
		public void LatestCommentFileHoldsTheLastComment()
		{
			// The file is expected to hold the sent JSON with HTML entities decoded.
			string json = App.Send("105", "太郎", "最新 &amp; コメント");
			App.Child("105");
			Assert.Equal(HttpUtility.HtmlDecode(json), File.ReadAllText(Properties.Settings.Default.LatestCommentLog));
		}
	}
}
