/*
 * Hosts one FormMdiParent on its own STA thread running Application.Run, built lazily on the first
 * access to Form, and marshals every control access onto that thread with Invoke. The static
 * constructor sends Console output into a buffer, copies this config's settings, starts Service
 * and deletes the settings file before any form exists. Send writes one serialized CommentInfo
 * over TCP, and Child, Rows, Status and Menu read back the UI state. Exit must run before a new
 * form is started, because it frees the comment port. Parallel runs are off because every class
 * shares this form, port and settings.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FC2Live.Tests
{
	// FC2Live を Program と同じく専用スレッドの Application.Run で動かし、その画面を操作する
	static class App
	{
		/// <summary>
		/// Send and StartTest connect to this loopback port; Exit closes the form's listening
		/// socket so that a new form can bind it again.
		/// </summary>
		public const int Port = 18888;
		/// <summary>
		/// Absolute path handed to the form as its command-line comment log, and read back by
		/// ExitTest after Exit.
		/// </summary>
		public static readonly string Log = Path.GetFullPath("comment-log.json");
		/// <summary>
		/// Gets everything written to Console. It is wrapped by TextWriter.Synchronized because the
		/// form's thread writes to it while the tests read it.
		/// </summary>
		static readonly StringWriter talk = new StringWriter();
		static FormMdiParent form;
		static Thread thread;

		static App()
		{
			Console.SetOut(TextWriter.Synchronized(talk));
			// 初めての機械でも FormMdiParent の設定の移行 (Upgrade) が下の値を消さないよう、版を合わせておく
			Properties.Settings.Default.AppVersion = typeof(FormMdiParent).Assembly.GetName().Version.ToString();
			// Mono の設定は実行ファイルの .config から読むので、このテストの App.config の値を渡す
			var section = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/FC2Live.Properties.Settings");
			// Each setting from this config overrides the property of the same name, using the XML
			// inner text.
			foreach (SettingElement setting in section.Settings)
				Properties.Settings.Default[setting.Name] = setting.Value.ValueXml.InnerText;
			Service.Start();
			// Removed so that no held channel settings carry over; ExitTest later expects exactly
			// one line in this file.
			File.Delete(SettingFile);
		}

		// FC2Live.dat: 実行ファイル (ここではテストホスト) の拡張子を dat にしたもの
		public static string SettingFile
		{
			// Swaps the last three characters for "dat", so "host.exe" becomes "host.dat". The
			// path must end in a three-letter extension.
			get { string exe = Environment.GetCommandLineArgs()[0]; return exe.Substring(0, exe.Length - 3) + "dat"; }
		}

		// 起動したときのステータスバー
		public static string StartStatus;

		// 棒読みちゃんの代役が書いた読み上げ
		public static string Talk { get { return talk.ToString(); } }

		public static FormMdiParent Form
		{
			get
			{
				// Only the first access builds the form. Later accesses return it until Exit sets
				// it back to null.
				if (form == null)
				{
					// Set in Load, so the getter returns only after StartStatus has been recorded.
					var ready = new ManualResetEvent(false);
					thread = new Thread(() =>
					{
						form = new FormMdiParent();
						// 1 つ目のコマンドライン引数 (コメントログ)
						Field(form, "commandline", new[] { Environment.GetCommandLineArgs()[0], Log });
						// Status goes through Form and Invoke. The form is already assigned, and
						// Invoke on the owning thread runs directly, so this neither recurses nor
						// blocks.
						form.Load += (s, e) => { StartStatus = Status; ready.Set(); };
						Application.Run(form);
					});
					// Forms, the clipboard and drag and drop need an STA thread, as Main gets from
					// STAThread.
					thread.SetApartmentState(ApartmentState.STA);
					thread.Start();
					Assert.True(ready.WaitOne(30000));
				}
				return form;
			}
		}

		// ファイル > 終了 で閉じ、次の Form のためにコメントサーバーのポートを空ける
		public static void Exit()
		{
			// Do blocks until the click handler returns, and Join then waits for Application.Run
			// to end.
			Do(() => Menu("終了(&X)").PerformClick());
			thread.Join();
			((Socket)Field(form, "m_comment_server")).Close();
			// The next Form access starts a fresh form on a new thread.
			form = null;
		}

		public static void Do(Action a) { Form.Invoke(a); }

		/// <summary>
		/// Invoke blocks until the delegate returns and yields an object, so the result is cast
		/// back to T.
		/// </summary>
		public static T Get<T>(Func<T> f) { return (T)Form.Invoke(f); }

		public static void Wait(Func<bool> done)
		{
			// Polls up to 100 times at 100 ms, about ten seconds. It then asserts once more, so a
			// timeout fails the test.
			for (int i = 0; i < 100 && !Get(done); i++) Thread.Sleep(100);
			Assert.True(Get(done));
		}

		public static string Status
		{
			get { return Get(() => Form.Controls.OfType<StatusStrip>().First().Items[0].Text); }
		}

		public static ToolStripMenuItem Menu(string text)
		{
			return Find(Form.MainMenuStrip.Items, text);
		}

		public static ToolStripMenuItem Find(ToolStripItemCollection items, string text)
		{
			// Depth-first search by exact Text, including the & accelerator marker. OfType skips
			// separators, and the result is null if nothing matches.
			foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
			{
				var found = item.Text == text ? item : Find(item.DropDownItems, text);
				if (found != null) return found;
			}
			return null;
		}

		// Send が送る time (1765368000000 ミリ秒) の現地時刻
		public static readonly DateTime SentAt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(1765368000).ToLocalTime();

		// 配信者のプレイヤーと同じく、コメントを 1 件 JSON で送る
		public static string Send(string channel, string user, string comment, int ng = 0, int tip = 0, int total = 0)
		{
			// Touching Form starts the application first, so the port is open before connecting.
			Assert.NotNull(Form);
			var info = new CommentInfo { channel = channel, username = user, comment = comment, ng_flg = ng, tip = tip, tip_total = total, userid_hash = user, time = "1765368000000" };
			var ms = new MemoryStream();
			new DataContractJsonSerializer(typeof(CommentInfo)).WriteObject(ms, info);
			// The connection closes right after the write, with no delimiter, so each connection
			// carries one JSON object.
			using (var client = new TcpClient("127.0.0.1", Port))
				client.GetStream().Write(ms.ToArray(), 0, (int)ms.Length);
			// Returns the exact bytes sent, as text, for comparison with forwarded or written
			// output.
			return Encoding.UTF8.GetString(ms.ToArray());
		}

		// そのチャンネルのウィンドウが開くまで待つ
		public static FormComment Child(string id)
		{
			// Windows are matched by a Tag holding the channel id; extraction windows use an
			// underscore prefix, such as "_203".
			Wait(() => Form.MdiChildren.Any(f => (string)f.Tag == id));
			return Get(() => (FormComment)Form.MdiChildren.First(f => (string)f.Tag == id));
		}

		// 行の 名前|コメント|時刻|アイコン
		public static string[] Rows(FormComment child)
		{
			// Example row: "太郎|NG|hh:mm:ss|1".
			return Get(() => child.listView1.Items.Cast<ListViewItem>()
				.Select(i => i.Text + "|" + i.SubItems[1].Text + "|" + i.SubItems[2].Text + "|" + i.ImageIndex).ToArray());
		}

		public static object Field(object o, string name, object value = null)
		{
			// Finds instance fields, public or not, on the runtime type. A null value only reads,
			// so a field cannot be set to null this way.
			var f = o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			if (value != null) f.SetValue(o, value);
			return f.GetValue(o);
		}
	}
}
