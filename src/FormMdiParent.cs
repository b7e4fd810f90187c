/*
 * Receives JSON comments from a local TcpServer, logs them, passes them to a speech client and
 * routes each one to a child FormComment window keyed by channel id, creating that window (with
 * name, title, start time and an icon fetched over HTTP) the first time a channel is seen. The
 * constructor loads per-channel settings from a .dat file, reads the listening port from the
 * PolicyFile XML setting, starts the server and paints a tiled background from two downloaded
 * images. OnReceiveComment runs under a lock on the form and applies every control change on the
 * UI thread through Invoke. Dropped log files are replayed on a worker thread by re-serializing
 * each entry and sending it asynchronously through the same receiver. On closing, the JSON comment
 * log is terminated and settings marked HoldSetting are written back, one JSON object per line.
 */
namespace FC2Live {

	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Net;
	using System.Net.Sockets;
	using FNF.Utility;
	using System.Threading;
	using System.Net.Cache;
	using System.Reflection;
	using System.Web;
	using System.Text;
	using System.Runtime.Serialization.Json;
	using System.Runtime.Remoting.Messaging;
	using System.IO;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Configuration;
	using System.Xml;
	using System.Diagnostics;

	/// <summary>
	/// comment recevice component
	/// </summary>
	/// <param name="comment">user comment</param>
	internal delegate void CommentReceiver( string comment );

	/// <summary>
	/// FormMdiParent の概要の説明です。
	/// </summary>
	public class FormMdiParent : System.Windows.Forms.Form {

		/// <summary>
		/// default to-ports value, when not set.
		/// </summary>
		private const int DEFAULT_FLASHPLAYER_PORT = 8888;

		// comment server
		private TcpServer m_comment_server;
		// bouyomi-chan connector
		private BouyomiChanClient m_bouyomichan;
		// default channel image
		private Image m_defaultImage;

		// comment log writer
		StreamWriter jsonlog;

		// program setting store file
		string settingFile;

		// latest comment
		UserComment m_lastcomment;

		// this form instance
		private static FormMdiParent myform;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_File;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Exit;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Window;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Cascade;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TileHorizontally;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TileVertically;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_Icon;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_CloseAll;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Help;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_About;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Option;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		/// <summary>
		/// Loaded once from a manifest resource and shared by setAllFont, which assigns it to every
		/// PictureBox it finds.
		/// </summary>
		private static Bitmap app_logo = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("FC2Live.Icon.FC2List_logo.gif"));

		/// <summary>
		/// user comment callback
		/// </summary>
		/// <returns>delegate</returns>
		static CommentReceiver GetReceiver() { return new CommentReceiver(myform.OnReceiveComment); }

		/// <summary>
		/// myform is set first so that GetReceiver works for replay threads. The settings Hashtable
		/// is filled before InitializeComponent, and Tag then exposes that same instance. If the
		/// server cannot be created, the constructor stops early with m_comment_server still null,
		/// and FormMdiParent_Load closes the form.
		/// </summary>
		public FormMdiParent() {
			myform = this;

			// Setting file name set.
			settingFile = this.commandline[0].Substring(0, this.commandline[0].Length - 3) + "dat";

			// Each line of the file is one JSON channelSetting; a later line with the same Id
			// overwrites an earlier one. Any failure (no file, a bad line) ends loading silently
			// and keeps the entries read so far. HoldSetting is set so that FormClosing writes
			// them back.
			try {
				DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(channelSetting));
				channelSetting obj = new channelSetting();

				using ( System.IO.StreamReader file = new System.IO.StreamReader( settingFile ) ) {
					string buffer;
					while((buffer = file.ReadLine())!=null) { 
						byte[] buf = Encoding.UTF8.GetBytes(buffer);
						using (MemoryStream ms = new MemoryStream(buf)) {
							obj = (channelSetting) serializer.ReadObject(ms);
							obj.HoldSetting = true;
							m_settings[obj.Id] = obj;
						}
					}
				}
			} catch {
			}

			InitializeComponent();

			this.Tag = m_settings;

			// Can show message boxes owned by this form, so it runs after InitializeComponent.
			settingMigration();

			// Stays 8888 unless the first allow-access-from element has a to-ports attribute,
			// whose value must be a single integer for int.Parse.
			int port = DEFAULT_FLASHPLAYER_PORT;

			XmlDocument xml = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched while parsing the
			// setting.
			xml.XmlResolver = null;

			xml.LoadXml(Properties.Settings.Default.PolicyFile);

			XmlNodeList nodes = xml.GetElementsByTagName("allow-access-from");

			if (nodes.Count > 0) {
				// get to-ports attribute
				XmlAttributeCollection attrs = nodes[0].Attributes;
				foreach( XmlAttribute at in attrs ) {
					if (at.Name == "to-ports") {
						port = int.Parse(at.Value);
						break;
					}
				}
			}

			// comment server created.
			try {
				// The server calls OnReceiveComment with each raw JSON string, and that method
				// sends all of its control work through Invoke.
				this.m_comment_server = new TcpServer(port, new CommentReceiver(OnReceiveComment));
			} catch (Exception ex) {
				// On a port conflict the constructor returns here, so the speech client, status
				// font and background are never set up.
				if ( ((SocketException)ex).SocketErrorCode == SocketError.AddressAlreadyInUse) {
					MessageBox.Show("アドレスは既に使用中です", m_appname, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}

			toolStripStatusLabel1.Font = SystemInformation.MenuFont;

			// connect to bouyomi-chan
			this.m_bouyomichan = new BouyomiChanClient();

			// Set default channel icon
			try {
				// The fallback channel icon, scaled to 24x24; it is set only when the response
				// reports a positive ContentLength, otherwise it stays null.
				WebRequest wReq = WebRequest.Create(Properties.Settings.Default.DefaultImage);
				wReq.CachePolicy = new RequestCachePolicy(RequestCacheLevel.Default);
				WebResponse wResp = wReq.GetResponse();
				if (wResp.ContentLength> 0) {
					System.IO.Stream iconstream = wResp.GetResponseStream();
					this.m_defaultImage = new Bitmap(System.Drawing.Image.FromStream(iconstream), 24, 24);
				}
				wResp.Close();

				wReq = WebRequest.Create(Properties.Settings.Default.Image1);
				wReq.CachePolicy = new RequestCachePolicy(RequestCacheLevel.Default);
				wResp = wReq.GetResponse();

				System.Drawing.Image loginImage;

				if (wResp.ContentLength > 0) {
					System.IO.Stream iconstream = wResp.GetResponseStream();
					loginImage = System.Drawing.Image.FromStream(iconstream);
				} else {
					// A blank 120x90 bitmap stands in when the first logo response has no length.
					loginImage = new Bitmap(120, 90);
				}
				wResp.Close();

				wReq = WebRequest.Create(Properties.Settings.Default.Image2);
				wReq.CachePolicy = new RequestCachePolicy(RequestCacheLevel.Default);
				wResp = wReq.GetResponse();

				System.Drawing.Image rankingImage;

				if (wResp.ContentLength > 0) {
					System.IO.Stream iconstream = wResp.GetResponseStream();
					rankingImage = System.Drawing.Image.FromStream(iconstream);
				} else {
					// With no second logo, the first logo is used in both places.
					rankingImage = loginImage;
				}
				wResp.Close();

				// The background is a 2x2 tile, with each image centred in a column mw wide: login
				// at top-left and bottom-right, ranking at top-right and bottom-left. Example:
				// login 120x90 and ranking 100x60 give mw 120 and a 240x150 canvas, with ranking
				// drawn at (130,0) and (10,90).
				int mw = Math.Max(loginImage.Width, rankingImage.Width);

				// image need to tile.
				int width = mw * 2;
				int height = loginImage.Height + rankingImage.Height;

				Bitmap background = new Bitmap(width, height);

				Graphics g = Graphics.FromImage(background);

				g.Clear(Color.White);

				// draw login logo.
				g.DrawImage(loginImage, (mw - loginImage.Width) / 2, 0, loginImage.Width, loginImage.Height);

				// draw ranking logo.
				g.DrawImage(rankingImage, mw + (mw - rankingImage.Width) / 2, 0, rankingImage.Width, rankingImage.Height);

				// draw ranking logo.
				g.DrawImage(rankingImage, (mw - rankingImage.Width) / 2, height - rankingImage.Height, rankingImage.Width, rankingImage.Height);

				// draw login logo.
				g.DrawImage(loginImage, mw + (mw - loginImage.Width) / 2, height - loginImage.Height, loginImage.Width, loginImage.Height);

				g.Dispose();

				// Any failure in the three downloads skips the rest and leaves the background
				// unchanged, because the catch is empty.
				this.BackgroundImage = background;

			} catch {
			}

		}

		/// <summary>
		/// Receive comment from comment server.
		/// </summary>
		/// <param name="JsonString">json comment string</param>
		public void OnReceiveComment(string JsonString) {

			// このメッソドが処理し終わるまで一時停止
			// このメッソドが処理中に中断・例外された場合もロックは解除される。
			lock (this) {

				// Everything runs inside one try with an empty catch, so bad JSON or a failed HTTP
				// or API call drops that comment with no message.
				try {

					MethodInvoker mi = null;

					// latest message save
					if (this.latestCommentLog != "") {
						// The file holds only the newest comment, HTML-decoded, and is overwritten
						// on each call.
						try {
							using (StreamWriter sw = new StreamWriter(this.latestCommentLog)) {
								sw.Write(HttpUtility.HtmlDecode(JsonString));
							}
						} catch {
						}
					}

					DataContractJsonSerializer deserlzr = new DataContractJsonSerializer(typeof(CommentInfo));
					byte[] buf = Encoding.UTF8.GetBytes(JsonString);
					// comment string to CommentInfo object
					CommentInfo info;
					using (MemoryStream source = new MemoryStream(buf)) {
						info = (CommentInfo)deserlzr.ReadObject(source);
					}

					// Only ng_flg 0 or 1 entries are logged, each followed by a comma; FormClosing
					// appends "{}]}" to close the array. Replayed entries arrive with ng_flg
					// raised by 3, so they are not logged again.
					if ( (null != this.jsonlog) && (info.ng_flg < 2) )
						this.jsonlog.Write(HttpUtility.HtmlDecode(JsonString) + ",");

					// check tip
					if(info.tip > 0) {
						// A tip on an unflagged live (0) or replayed (3) comment is recolored as
						// ng_flg 6. With TipReport on, the running total is appended, e.g. a
						// tip_total of 500 adds "(合計500ポイント)".
						if(info.ng_flg == 0	|| info.ng_flg == 3) {
							info.ng_flg = 6;
							if (Properties.Settings.Default.TipReport)
								info.comment = info.comment +
									String.Format("(合計{0}ポイント)", info.tip_total);
						}
					}

					// read comment with bouyomi-chan
					// May be failed
					try {
						// When RedirectPort is non-empty, the raw JSON is sent to that localhost
						// port and not spoken; the stream is closed after a 100 ms wait.
						if ( this.m_bouyomichan != null) {
							info.comment.Replace("ポイント","ポ'イント");
							if (this.RedirectPort != "") {
								byte[] data = Encoding.UTF8.GetBytes(JsonString);
								int port = Int32.Parse(this.RedirectPort);
								TcpClient tcpClient = new TcpClient("127.0.0.1", port);
								NetworkStream sendStream = tcpClient.GetStream();
								sendStream.Write(data, 0, data.Length);
								sendStream.Flush();
								Thread.Sleep(100);
								sendStream.Close();
								tcpClient.Close();
							} else {
								// The key joins channel, username and hash, so the same user in
								// another channel counts as someone else. The filter applies only
								// when CommentLength is above zero and an earlier comment exists.
								// m_lastcomment is updated even when speech is suppressed.
								UserComment current = new UserComment(info.channel + info.username + info.userid_hash,info.comment);
								uint n = Properties.Settings.Default.CommentLength;
								if (n > 0 && m_lastcomment != null) {
									if (!IsArashi(m_lastcomment, current, n)) {
										m_bouyomichan.AddTalkTask(info.comment);
									}
								} else {
									m_bouyomichan.AddTalkTask(info.comment);
								}
								m_lastcomment = current;
							}
						}
					} catch {
					}

					string id = info.channel;

					// time stamp calc
					DateTime date = UNIX_EPOCH.AddSeconds(double.Parse(info.time) / 1000);

					// comment to listview item
					ListViewItem item = new ListViewItem();
					item.Text = HttpUtility.HtmlDecode(info.username);
					item.SubItems.Add(HttpUtility.HtmlDecode(info.comment));
					// Entries with ng_flg above 1 and no tip, which includes replayed ones, show
					// the full date; live comments show only the time. SubItems[2].Tag keeps the
					// raw millisecond string.
					if ((info.ng_flg > 1) && (info.tip == 0))
						item.SubItems.Add(String.Format("{0:yyyy}/{0:MM}/{0:dd} {0:HH}:{0:mm}:{0:ss}", date.ToLocalTime()));
					else
						item.SubItems.Add(String.Format("{0:HH}:{0:mm}:{0:ss}", date.ToLocalTime()));
					item.SubItems[2].Tag = info.time;
					item.ToolTipText = item.Text;
					item.Tag = info;

					/*
					 * find channel, if found, add comment to child window.
					 */

					mi = null;

					// Each MDI child is cast to FormComment and matched by its Tag against the
					// channel id; on a match the item is added on the UI thread, and the method
					// returns without creating a window.
					foreach( Form f1 in MdiChildren) {

						FormComment child = (FormComment)f1;

						if ( (string)child.Tag == id ) {

							// The lock is already held by this thread, so taking it again succeeds
							// at once. Invoke blocks until the UI thread has run the delegate;
							// holding Ctrl at that point shows the raw JSON in the status bar.
							lock (this) {
								if (null == mi) {
									mi = delegate() {
										child.AddCommentItem(item);
										if ((ModifierKeys & Keys.Control) == Keys.Control)
											toolStripStatusLabel1.Text = JsonString;
									};
								}

								// イベントハンドラを呼び出す側でのスレッドのコントロール操作
								// デリゲートによるコントロールの操作
								this.Invoke(mi);
							}

							// skip create window
							return;
						}
					}

					string start_time = null;
					string prog_title = null;
					Bitmap icon_image = null;
					string start_url = Properties.Settings.Default.OpenChatImage;

					string name = null;

					// The two open-chat channels are recognised by their configured URL ending
					// with the id. They skip the member API, use the URL as the title and use the
					// current time as the start.
					if (Properties.Settings.Default.OpenChatUrl.EndsWith(id)) {
						name = "オープンチャット";
						prog_title = Properties.Settings.Default.OpenChatUrl;
						start_time = DateTime.Now.ToLongTimeString();
					} else if (Properties.Settings.Default.AdultOpenChatUrl.EndsWith(id)) {
						name = "アダルトオープンチャット";
						prog_title = Properties.Settings.Default.AdultOpenChatUrl;
						start_time = DateTime.Now.ToLongTimeString();
					} else {
						// make api url
						string url = api_url + "?streamid=" + id + "&channel=1&profile=1";

						string response = null;

						using (WebClient client = new WebClient()) {
						   client.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
						   response = client.DownloadString(url);
						}

						deserlzr = new DataContractJsonSerializer(typeof(memberApiResponse));

						buf = Encoding.UTF8.GetBytes(response);
						memberApiResponse memberinfo;
						using (MemoryStream source = new MemoryStream(buf)) {
							memberinfo = (memberApiResponse)deserlzr.ReadObject(source);
						}

						if ( 0 == memberinfo.status )
							return;

						name = memberinfo.data.profile_data.name;
						if  ( name.Length == 0 )
							name = "名無し";
						else
							name = HttpUtility.HtmlDecode(name);
						// An empty channel image falls back to the DefaultImage URL, so start_url
						// is only empty when that setting is empty too.
						start_url = (memberinfo.data.channel_data.image.Length > 0) ? memberinfo.data.channel_data.image : Properties.Settings.Default.DefaultImage;
						start_time = memberinfo.data.channel_data.start;
						prog_title = memberinfo.data.channel_data.title;
					}

					// icon image get
					if ( start_url.Length > 0 ) {
						WebRequest wReq = WebRequest.Create(start_url);
						wReq.CachePolicy = new RequestCachePolicy(RequestCacheLevel.Default);
						WebResponse wResp = wReq.GetResponse();
						if (wResp.ContentLength> 0) {
						Stream iconstream = wResp.GetResponseStream();
						// icon resize to 24x24
							icon_image = new Bitmap(System.Drawing.Image.FromStream(iconstream), 24, 24);
						} else {
							icon_image = (Bitmap)m_defaultImage;
						}
						wResp.Close();
					}

					// create child window

					lock (this) {
						// The window is built on the UI thread. Tag = id lets later comments find
						// it, and listView1.Tag holds the decoded title, which
						// FormMdiParent_MdiChildActivate shows in the status bar.
						if (null == mi) {
							mi = delegate() {

								// converting HTML Entity to normal
								string title = HttpUtility.HtmlDecode(prog_title);

								FormComment child = new FormComment(start_time);

								if (null != icon_image) {
									child.Icon = Icon.FromHandle(icon_image.GetHicon());
								}

								toolStripMenuItem_CloseAll.Enabled = true;
								child.MdiParent = this;
								child.Tag = id;
								child.Text = name;
								child.listView1.Tag = title;
								child.Show();
								child.AddCommentItem(item);
								toolStripStatusLabel1.Text = title;
							};
						}

						// イベントハンドラを呼び出す側でのスレッドのコントロール操作
						// デリゲートによるコントロールの操作
						this.Invoke(mi);
					}

				} catch {
				}
			}
		}

		/// <summary>
		/// time stamp
		/// </summary>
		private readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Async callback, ends the invoke.
		/// </summary>
		/// <param name="ar">AsyncResult</param>
		private static void CommentCallback(System.IAsyncResult ar) {
			// 呼び出し先で例外が発生するとここで再生される例外が発生する。
			// EndInvokeが実行されなかった場合は後始末されない。

			// デリゲート取得
			AsyncResult aResult = (AsyncResult)ar;
			// EndInvoke completes each BeginInvoke from comment_replay; OnReceiveComment catches
			// its own exceptions.
			CommentReceiver asyncDelegate = (CommentReceiver)aResult.AsyncDelegate;

			// 終了
			asyncDelegate.EndInvoke(ar);
		}

		// ドロップされたコメントログを読みこみ、コメントとして再生する
		private static void comment_replay(object o) {

			// Each file is expected in the {"log":[...,{}]} form that jsonlog writes. The trailing
			// {} entry has no channel, which ends the loop.
			string[] filenames = (string[])o;

			DataContractJsonSerializer json_log = new DataContractJsonSerializer(typeof(CommentLog));
			DataContractJsonSerializer deserlzr = new DataContractJsonSerializer(typeof(CommentInfo));

			// Each entry is sent through BeginInvoke, so several may be in progress at once;
			// OnReceiveComment's lock lets only one run at a time.
			CommentReceiver dlg = FormMdiParent.GetReceiver();

			foreach ( string filename in filenames ) {

				try {
					CommentLog logs = new CommentLog();

					// A file that cannot be opened or parsed is skipped, and the next file is
					// tried.
					using ( StreamReader reader = new StreamReader(filename) ) {

						logs = (CommentLog)json_log.ReadObject(reader.BaseStream);

						foreach( CommentInfo info in logs.log ) {
							try {

								// stop at entry without channel
								if ( string.IsNullOrEmpty(info.channel) ) break;
								// null comment to empty
								if(null==info.comment) info.comment = "";
								// null username to empty
								if(null==info.username) info.username = "";
								// null channel to empty
								if(null==info.channel) info.channel = "";
								// null time to empty
								if(null==info.time) info.time = "";
								// null tip_username to empty
								if(null==info.tip_username) info.tip_username = "";

								// Marks the entry as replayed: a logged 0 becomes 3, which keeps
								// it out of jsonlog and shows it with the full date, while a tip
								// on it is still recognised.
								info.ng_flg = info.ng_flg + 3;

								using (MemoryStream ms = new MemoryStream()) {
									// The deserializer object is used here in the other direction,
									// turning the patched entry back into a JSON string.
									deserlzr.WriteObject(ms, info);

									string str = Encoding.UTF8.GetString(ms.ToArray());

									dlg.BeginInvoke(str, new AsyncCallback(CommentCallback), null);
								}
							} catch {
								// 終了
								break;
							}
						}
					}
				} catch {
				}
			}

		}

		/// <summary>
		/// A null server means the port was taken, so the window closes right away. An optional
		/// second command-line argument names the JSON log, which is opened and started with
		/// "{\"log\":[".
		/// </summary>
		private void FormMdiParent_Load(object sender, EventArgs e) {
			if (this.m_comment_server==null) {
				this.Close();
			} else {
				string appversion = " バージョン " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
				try {

					string message = m_appname + appversion + "が起動しました";

					if (this.m_bouyomichan != null) {
						this.m_bouyomichan.AddTalkTask(message, -1, -1, VoiceType.Machine1);
					}

				} catch {
				}
				toolStripStatusLabel1.Text = m_appname + appversion;
			}
			if (commandline.Length > 1) {
				try {
					jsonlog = new StreamWriter(commandline[1]);
					jsonlog.Write(HttpUtility.HtmlDecode("{\"log\":["));
				} catch {
				}
			}
		}

		private void toolStripMenuItem_Cascade_Click(object sender, EventArgs e) {
			LayoutMdi(MdiLayout.Cascade);
		}

		private void toolStripMenuItem_TileHorizontally_Click(object sender, EventArgs e) {
			LayoutMdi(MdiLayout.TileHorizontal);
		}

		private void toolStripMenuItem_TileVertically_Click(object sender, EventArgs e) {
			LayoutMdi(MdiLayout.TileVertical);
		}

		private void ToolStripMenuItem_Icon_Click(object sender, EventArgs e) {
			LayoutMdi(MdiLayout.ArrangeIcons);
		}

		private void toolStripMenuItem_Exit_Click(object sender, EventArgs e) {
			this.Close();
		}

		// 子ウィンドウが存在する間だけ「ウィンドウ」メニューが有効
		private void toolStripMenuItem_Window_DropDownOpening(object sender, EventArgs e) {
			// Arrange Icons is enabled only while at least one child is minimized; the other three
			// items need just one child.
			if (MdiChildren.Length > 0) {
				this.toolStripMenuItem_Cascade.Enabled = true;
				this.toolStripMenuItem_TileHorizontally.Enabled = true;
				this.toolStripMenuItem_TileVertically.Enabled = true;
				this.ToolStripMenuItem_Icon.Enabled = false;
				foreach( Form f in MdiChildren ) {
					FormComment child = (FormComment)f;
					if (child.WindowState == FormWindowState.Minimized) {
						this.ToolStripMenuItem_Icon.Enabled = true;
						return;
					}
				}
			} else {
				this.toolStripMenuItem_Cascade.Enabled = false;
				this.toolStripMenuItem_TileHorizontally.Enabled = false;
				this.toolStripMenuItem_TileVertically.Enabled = false;
				this.ToolStripMenuItem_Icon.Enabled = false;

			}
		}

		private void FormMdiParent_MdiChildActivate(object sender, EventArgs e) {
			if (ActiveMdiChild == null) {
				this.toolStripStatusLabel1.Text = null;
				return;
			}
			// Shows the title that was stored in the child's listView1.Tag when it was created.
			this.toolStripStatusLabel1.Text = (string)((FormComment)ActiveMdiChild).listView1.Tag;
		}

		/// <summary>
		/// Speech tasks are cleared before the client is disposed. The log gets "{}]}" so that its
		/// trailing comma still forms valid JSON. FileMode.Create truncates the settings file, and
		/// only entries with HoldSetting are written back.
		/// </summary>
		private void FormMdiParent_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {

			if (this.m_bouyomichan != null) {
				try {
					// delete all talk task
					this.m_bouyomichan.ClearTalkTasks();
					// connection close
					this.m_bouyomichan.Dispose();
				} catch {
				}
				this.m_bouyomichan = null;
			}

			if (jsonlog != null) {
				jsonlog.Write("{}]}");
				jsonlog.Close();
				jsonlog.Dispose();
			}

			DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(channelSetting));

			using (FileStream file = new FileStream(settingFile, FileMode.Create)) {
				byte[] crlf = Encoding.UTF8.GetBytes(System.Environment.NewLine);
				foreach(DictionaryEntry entry in m_settings) {
					channelSetting obj = (channelSetting) entry.Value;
					if (obj.HoldSetting) {
						serializer.WriteObject(file, obj);
						file.Write(crlf, 0, crlf.Length);
					}
				}
			}
			
		}

		private void FormMdiParent_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
		}

		/// <summary>
		/// Each child is hidden before it is closed; a full garbage collection runs once all are
		/// closed.
		/// </summary>
		private void toolStripMenuItem_CloseAll_Click(object sender, EventArgs e) {
			this.Cursor = Cursors.WaitCursor;
			foreach(Form f1 in this.MdiChildren) {
				f1.Hide();
				f1.Close();
			}
			GC.Collect();
			this.Cursor = Cursors.Default;
		}

		public void child_form_closed(object sender, FormClosedEventArgs e) {
			// Turns Close All off once at most one child is still listed in MdiChildren.
			if (this.MdiChildren.Length <= 1) {
				this.toolStripMenuItem_CloseAll.Enabled = false;
			}
		}

		/// <summary>
		/// The drop is accepted only if every path exists; otherwise Effect keeps its default and
		/// the drop is refused.
		/// </summary>
		private void FormMdiParent_DragEnter(object sender, DragEventArgs e) {
			// ドラッグされてきたものがファイルである場合
			if(e.Data.GetDataPresent(DataFormats.FileDrop)) {
				// ファイルのパスを取得
				string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);

				// すべてのファイルが存在する場合のみドロップを受付
				foreach(string filename in filenames)
					if (!File.Exists(filename)) return;

				e.Effect = DragDropEffects.Copy;
			}
		}

		private void FormMdiParent_DragDrop(object sender, DragEventArgs e) {
			// ドロップされたファイルを別スレッドで再生する
			Thread t1 = new Thread(new ParameterizedThreadStart(comment_replay));
			// A foreground thread receives the string[] of paths, so the replay keeps running on
			// its own apart from the UI thread.
			t1.Start(e.Data.GetData(DataFormats.FileDrop));
		}

		private void toolStripMenuItem_About_Click(object sender, EventArgs e) {

			AboutBox1 aboutbox = new AboutBox1();

			// Holding Ctrl keeps the dialog's designer fonts.
			if((Control.ModifierKeys & Keys.Control) == 0)
				setAllFont(aboutbox, SystemInformation.MenuFont);

			aboutbox.ShowDialog();
		}

		private void toolStripMenuItem_Option_Click(object sender, EventArgs e) {

			// Save runs whether or not the dialog returns OK; on cancel the stored values are
			// simply saved unchanged.
			FormOption f1 = new FormOption(this.m_bouyomichan);

			// load app.config of CommentLength
			uint n = Properties.Settings.Default.CommentLength;

			// A CommentLength of 0 means the repeat filter is off, which is how the checkbox state
			// is stored.
			if (n == 0) {
				f1.checkBox_ArashiFilter.Checked = false;
				f1.numericUpDown1.Enabled = false;
			} else {
				f1.checkBox_ArashiFilter.Checked = true;
				f1.numericUpDown1.Enabled = true;
				f1.numericUpDown2.Enabled = true;
				f1.numericUpDown1.Value = n;
				f1.numericUpDown2.Value = Properties.Settings.Default.TalkLength;
			}
			f1.checkBox_TipReport.Checked = Properties.Settings.Default.TipReport;
			f1.checkBox_TipPopup.Checked = Properties.Settings.Default.TipPopup;
			f1.checkBox_TipSound.Checked = Properties.Settings.Default.TipSound;
			DialogResult ret = f1.ShowDialog();
			if (ret == DialogResult.OK) {

				// save app.config of CommentLength
				if (f1.checkBox_ArashiFilter.Checked == false)
					Properties.Settings.Default.CommentLength = 0;
				else {
					Properties.Settings.Default.CommentLength = (uint)f1.numericUpDown1.Value;
					Properties.Settings.Default.TalkLength = (uint)f1.numericUpDown2.Value;
				}
				Properties.Settings.Default.TipReport = f1.checkBox_TipReport.Checked;
				Properties.Settings.Default.TipPopup = f1.checkBox_TipPopup.Checked;
				Properties.Settings.Default.TipSound = f1.checkBox_TipSound.Checked;
			}
			Properties.Settings.Default.Save();
		}

		/// <summary>
		/// Opens the address with the shell's default handler; using disposes the returned Process
		/// object.
		/// </summary>
		static void pictureBox1_DoubleClick(object sender, System.EventArgs e) {
			string url = "http://tool-home.example/";
			using (Process.Start(url)) {
			}
		}

		/// <summary>
		/// Recurses through the whole control tree, changing only the font family and keeping each
		/// control's size, style, unit and charset. finally makes sure children are still visited
		/// when building a font fails.
		/// </summary>
		public static void setAllFont(Control top, Font font) {
			foreach (Control c in top.Controls) {
				try {
					c.Font = new Font(font.FontFamily, c.Font.Size, c.Font.Style, c.Font.Unit, c.Font.GdiCharSet);
				} catch {
				} finally {
					setAllFont(c, font);
				}

				// profile image resize for high DPI
				if (c.GetType() == typeof(PictureBox)) {
					((PictureBox)c).Image = app_logo;
					if (((PictureBox)c).Name == "logoPictureBox")
						((PictureBox)c).DoubleClick += new System.EventHandler(pictureBox1_DoubleClick);
				}
			}
		}

		/// <summary>
		/// Returns true when a speech comment should be suppressed, and only for comments at least
		/// n UTF-16 units long. It is true if the same user's previous comment was also that long,
		/// or if only one distinct text element repeats (e.g. "wwwwww"). Otherwise it is true when
		/// twice the two highest counts reach the number of distinct elements. Example: with n 5,
		/// "ababababc" has a:4, b:4, c:1 → 16 ≥ 3, so it is suppressed; "abcdef" has 2×2=4 &lt; 6,
		/// so it is spoken.
		/// </summary>
		public static bool IsArashi(UserComment last, UserComment current, uint n) {
				
			if (current.comment.Length >= n) {
				if (last.comment.Length >= n  && last.user == current.user) {
					return true;
				}
				if (last.comment == current.comment && last.user == current.user) {
					return true;
				}
				Dictionary<string, int> tbl = new Dictionary<string, int>();
				StringInfo si = new StringInfo(current.comment);
				int l = si.LengthInTextElements;
				for (int i=0; i<l; i++) {
					string s = si.SubstringByTextElements(i, 1);
					if (tbl.ContainsKey(s)) {
						tbl[s] = tbl[s] + 1;
					} else {
						tbl[s] = 1;
					}
				}
				if (tbl.Count == 1) {
					return true;
				}
				List<KeyValuePair<string, int>> list =
					new List<KeyValuePair<string, int>>(tbl);

				list.Sort(hikaku);

				int num = 0;
				// The first pass only adds the top count; the second adds the next count, tests it
				// and always breaks.
				foreach (KeyValuePair<string, int> kvp in list) {
    				if (num > 0) {
						num += kvp.Value;
						if ((num * 2) >= tbl.Count) {
							return true;
						}
						break;
					}
					
					num += kvp.Value;
				}
			}

			return false;
		}

		/// <summary>
		/// Orders the pairs by descending count.
		/// </summary>
		static int hikaku(KeyValuePair<string, int> kvp1, KeyValuePair<string, int> kvp2) {
			return (kvp2.Value - kvp1.Value);
		}


		/// <summary>
		/// Channel settings keyed by channelSetting.Id, loaded in the constructor and saved in
		/// FormClosing.
		/// </summary>
		public Hashtable m_settings = new Hashtable();

		// コマンドライン
		string[] commandline = Environment.GetCommandLineArgs();

		string api_url = FC2Live.Properties.Settings.Default.ApiUrl;
		string latestCommentLog = FC2Live.Properties.Settings.Default.LatestCommentLog;
		/// <summary>
		/// An empty value means comments are spoken here; otherwise it must parse as a port number
		/// for forwarding.
		/// </summary>
		string RedirectPort = FC2Live.Properties.Settings.Default.RedirectPort;
		string m_appname = Assembly.GetExecutingAssembly().GetName().Name;

		/*
		 * 旧バージョンから新バージョンへの設定移行処理
		 */	
		private void settingMigration() {

			// Versions are compared as strings, not as Version values. When they differ, Upgrade
			// first brings in the previous version's user settings.
			Assembly assembly = Assembly.GetExecutingAssembly();

			try {
				string nowversion = assembly.GetName().Version.ToString();

				if (nowversion.Equals(FC2Live.Properties.Settings.Default.AppVersion))
					return;

				Properties.Settings.Default.Upgrade();

				if (nowversion.CompareTo(FC2Live.Properties.Settings.Default.AppVersion) <= 0) {

					Properties.Settings.Default.AppVersion = nowversion;
					Properties.Settings.Default.Save();
					return;
				}

				string s = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;

				int n = s.LastIndexOf('\\');
				
				if ( n > -1) {

					string oldDir = s.Substring(0, n);

					n = oldDir.LastIndexOf('\\');

					if ( n > -1) {

						string gp = oldDir.Substring(0, n);
									
						string[] olddirs = System.IO.Directory.GetDirectories(gp);
									
						if (olddirs.Length > 0) {
							if (MessageBox.Show(this, "旧バージョンの設定を引き継ぎました。旧バージョンの設定ファイルを削除しますか？", m_appname, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
								while (true) {
									try {
										foreach (string dir in olddirs) {
											if (!dir.Equals(oldDir))
												System.IO.Directory.Delete(dir, true);
										}
										break;
									} catch (Exception ex) {
										if (MessageBox.Show(this, ex.Message, "エラー", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
											break;
									}
								}
							}
						}
					}
				}

				// Storing the current version makes the next start return at the first check.
				Properties.Settings.Default.AppVersion = nowversion;
				Properties.Settings.Default.Save();

			} catch {
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMdiParent));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.toolStripMenuItem_File = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Option = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Window = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Cascade = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_TileHorizontally = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_TileVertically = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_Icon = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_CloseAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_About = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.menuStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_File,
            this.toolStripMenuItem_Window,
            this.toolStripMenuItem_Help});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.MdiWindowListItem = this.toolStripMenuItem_Window;
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.menuStrip1.Size = new System.Drawing.Size(815, 24);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// toolStripMenuItem_File
			// 
			this.toolStripMenuItem_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Option,
            this.toolStripSeparator2,
            this.toolStripMenuItem_Exit});
			this.toolStripMenuItem_File.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			this.toolStripMenuItem_File.MergeIndex = 0;
			this.toolStripMenuItem_File.Name = "toolStripMenuItem_File";
			this.toolStripMenuItem_File.Size = new System.Drawing.Size(70, 20);
			this.toolStripMenuItem_File.Text = "ファイル(&F)";
			// 
			// toolStripMenuItem_Option
			// 
			this.toolStripMenuItem_Option.Name = "toolStripMenuItem_Option";
			this.toolStripMenuItem_Option.Size = new System.Drawing.Size(152, 22);
			this.toolStripMenuItem_Option.Text = "オプション(&O)...";
			this.toolStripMenuItem_Option.Click += new System.EventHandler(this.toolStripMenuItem_Option_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
			// 
			// toolStripMenuItem_Exit
			// 
			this.toolStripMenuItem_Exit.Name = "toolStripMenuItem_Exit";
			this.toolStripMenuItem_Exit.Size = new System.Drawing.Size(152, 22);
			this.toolStripMenuItem_Exit.Text = "終了(&X)";
			this.toolStripMenuItem_Exit.Click += new System.EventHandler(this.toolStripMenuItem_Exit_Click);
			// 
			// toolStripMenuItem_Window
			// 
			this.toolStripMenuItem_Window.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Cascade,
            this.toolStripMenuItem_TileHorizontally,
            this.toolStripMenuItem_TileVertically,
            this.ToolStripMenuItem_Icon,
            this.toolStripSeparator1,
            this.toolStripMenuItem_CloseAll});
			this.toolStripMenuItem_Window.Name = "toolStripMenuItem_Window";
			this.toolStripMenuItem_Window.Size = new System.Drawing.Size(83, 20);
			this.toolStripMenuItem_Window.Text = "ウィンドウ(&W)";
			this.toolStripMenuItem_Window.DropDownOpening += new System.EventHandler(this.toolStripMenuItem_Window_DropDownOpening);
			// 
			// toolStripMenuItem_Cascade
			// 
			this.toolStripMenuItem_Cascade.Name = "toolStripMenuItem_Cascade";
			this.toolStripMenuItem_Cascade.Size = new System.Drawing.Size(181, 22);
			this.toolStripMenuItem_Cascade.Text = "重ねて表示(&S)";
			this.toolStripMenuItem_Cascade.Click += new System.EventHandler(this.toolStripMenuItem_Cascade_Click);
			// 
			// toolStripMenuItem_TileHorizontally
			// 
			this.toolStripMenuItem_TileHorizontally.Name = "toolStripMenuItem_TileHorizontally";
			this.toolStripMenuItem_TileHorizontally.Size = new System.Drawing.Size(181, 22);
			this.toolStripMenuItem_TileHorizontally.Text = "上下に並べて表示(&H)";
			this.toolStripMenuItem_TileHorizontally.Click += new System.EventHandler(this.toolStripMenuItem_TileHorizontally_Click);
			// 
			// toolStripMenuItem_TileVertically
			// 
			this.toolStripMenuItem_TileVertically.Name = "toolStripMenuItem_TileVertically";
			this.toolStripMenuItem_TileVertically.Size = new System.Drawing.Size(181, 22);
			this.toolStripMenuItem_TileVertically.Text = "左右に並べて表示(&E)";
			this.toolStripMenuItem_TileVertically.Click += new System.EventHandler(this.toolStripMenuItem_TileVertically_Click);
			// 
			// ToolStripMenuItem_Icon
			// 
			this.ToolStripMenuItem_Icon.Name = "ToolStripMenuItem_Icon";
			this.ToolStripMenuItem_Icon.Size = new System.Drawing.Size(181, 22);
			this.ToolStripMenuItem_Icon.Text = "アイコンの整列(&I)";
			this.ToolStripMenuItem_Icon.Click += new System.EventHandler(this.ToolStripMenuItem_Icon_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(178, 6);
			// 
			// toolStripMenuItem_CloseAll
			// 
			this.toolStripMenuItem_CloseAll.Enabled = false;
			this.toolStripMenuItem_CloseAll.Name = "toolStripMenuItem_CloseAll";
			this.toolStripMenuItem_CloseAll.Size = new System.Drawing.Size(181, 22);
			this.toolStripMenuItem_CloseAll.Text = "すべて閉じる(&C)";
			this.toolStripMenuItem_CloseAll.Click += new System.EventHandler(this.toolStripMenuItem_CloseAll_Click);
			// 
			// toolStripMenuItem_Help
			// 
			this.toolStripMenuItem_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_About});
			this.toolStripMenuItem_Help.Name = "toolStripMenuItem_Help";
			this.toolStripMenuItem_Help.Size = new System.Drawing.Size(67, 20);
			this.toolStripMenuItem_Help.Text = "ヘルプ(&H)";
			// 
			// toolStripMenuItem_About
			// 
			this.toolStripMenuItem_About.Name = "toolStripMenuItem_About";
			this.toolStripMenuItem_About.Size = new System.Drawing.Size(173, 22);
			this.toolStripMenuItem_About.Text = "バージョン情報(&A)...";
			this.toolStripMenuItem_About.Click += new System.EventHandler(this.toolStripMenuItem_About_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 493);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(815, 22);
			this.statusStrip1.TabIndex = 3;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
			// 
			// FormMdiParent
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(815, 515);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.menuStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "FormMdiParent";
			this.Text = "FC2生米";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMdiParent_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMdiParent_FormClosed);
			this.Load += new System.EventHandler(this.FormMdiParent_Load);
			this.MdiChildActivate += new System.EventHandler(this.FormMdiParent_MdiChildActivate);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMdiParent_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMdiParent_DragEnter);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
