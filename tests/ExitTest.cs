/*
 * Checks what survives App.Exit: the comment log written on close and the settings file with only
 * held channels. It then sends again, so a new form reads both and restores the held window, and
 * it replays a dropped log file that ends at an empty entry.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FC2Live.Tests
{
	public class ExitTest
	{
		[Fact]
		public void ExitClosesTheLogAndWritesTheHeldSettings()
		{
			App.Send("301", "太郎", "ログに残る");
			var held = App.Child("301");
			// ng 2 is expected to keep this comment out of the saved log while still listing it.
			App.Send("301", "太郎", "一覧から", 2);
			App.Wait(() => held.listView1.Items.Count == 2);
			App.Send("302", "花子", "保持しない");
			App.Child("302");
			App.Do(() =>
			{
				held.Activate();
				// Only the active window, 301, is held; 302 stays unheld, so the settings file
				// should have one line.
				App.Menu("設定を永続的に保持する(&H)").PerformClick();
				App.Menu("グリッドライン(&G)").PerformClick();
				held.listView1.ForeColor = Color.Red;
				held.listView1.Font = new Font(FontFamily.GenericMonospace, 14);
			});
			// After this, App.Form builds a new form.
			App.Exit();

			CommentLog log;
			using (var file = File.OpenRead(App.Log))
				log = (CommentLog)new DataContractJsonSerializer(typeof(CommentLog)).ReadObject(file);
			Assert.Contains(log.log, i => i.comment == "ログに残る");
			Assert.DoesNotContain(log.log, i => i.comment == "一覧から");
			// The last entry has no channel; it closes the log.
			Assert.Null(log.log.Last().channel);
			var lines = File.ReadAllLines(App.SettingFile);
			Assert.Single(lines);
			Assert.Contains("\"Id\":\"301\"", lines[0]);

			// 次の起動で読み込み、そのチャンネルのウィンドウが開いたときに当てる
			App.Send("301", "太郎", "再開");
			var again = App.Child("301");
			// The restored window must keep the colour, font size, grid lines and hold check from
			// before the exit.
			Assert.Equal(new object[] { Color.Red.ToArgb(), 14f, true, true },
				App.Get(() => new object[] { again.listView1.ForeColor.ToArgb(), again.listView1.Font.Size, again.listView1.GridLines, App.Menu("設定を永続的に保持する(&H)").Checked }));
		}

		[Fact]
		public void DroppedLogIsReplayedUntilTheClosingEntry()
		{
			string file = Path.GetFullPath("replay.json");
			string comment = "{\"channel\":\"401\",\"username\":\"太郎\",\"comment\":\"{0}\",\"ng_flg\":0,\"tip\":0,\"time\":\"1765368000000\"}";
			// The empty object between the two comments is a closing entry, so replay should stop
			// before "再生しない".
			File.WriteAllText(file, "{\"log\":[" + comment.Replace("{0}", "再生") + ",{}," + comment.Replace("{0}", "再生しない") + "]}");
			// OnDragDrop is protected, so it is called by reflection to simulate dropping the file
			// on the main window.
			App.Do(() => typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(App.Form,
				new object[] { new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) }));
			var child = App.Child("401");
			// A fixed wait gives replay time to add any rows it should not add.
			Thread.Sleep(1000);
			string date = string.Format("{0:yyyy}/{0:MM}/{0:dd} {0:HH}:{0:mm}:{0:ss}", App.SentAt);
			// Replayed rows show the full date and icon 3.
			Assert.Equal(new[] { "太郎|再生|" + date + "|3" }, App.Rows(child));
		}
	}
}
