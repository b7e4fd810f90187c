/*
 * Runs a loopback TCP listener that receives text from connected clients and hands each complete
 * message to a CommentReceiver delegate. The constructor binds and listens, then starts a
 * background thread that loops on BeginAccept. AcceptCallback wraps each accepted socket in a
 * StateObject and starts receiving. ReceiveCallback appends chunks to the state's stream. When the
 * socket has nothing more available, it decodes the text as UTF-8 and either answers a policy-file
 * request or invokes the delegate asynchronously. It then receives again with a fresh StateObject
 * on the same socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace FC2Live
{

	// クライアントからの受信待ち状態に必要な情報を格納するクラス
	class StateObject : IDisposable
	{
		public Socket m_sock;         // 通信用ソケット
		public byte[] m_rcv_buff;     // 受信バッファ
		public MemoryStream m_rcv_stream;     // 受信データ保存用ストリーム
		public CommentReceiver m_func;
		public StateObject(Socket sock,CommentReceiver func)
		{
			m_sock = sock;
			// Each receive reads at most 1024 bytes; longer messages arrive over several callbacks
			// and are joined in m_rcv_stream.
			m_rcv_buff = new byte[1024];
			m_rcv_stream = new MemoryStream();
			m_func = func;
		}

		/* 後始末 */
		public void Dispose()
		{
			// Only the buffer and stream are released; the socket stays open so ReceiveCallback
			// can build a new StateObject on the same connection.
			m_rcv_buff = null;
			m_rcv_stream.Close();
			m_rcv_stream.Dispose();
		}
	}

	// TCP通信を管理するクラス
	class TcpServer : Socket
	{
		private System.Threading.Thread m_listen_trd;
		private int m_port;
		private CommentReceiver m_func;

		public TcpServer(int port, CommentReceiver func)
			: base(AddressFamily.InterNetwork,
					SocketType.Stream,
					ProtocolType.Tcp)
		{
			m_port = port;
			m_func = func;

			// IPアドレス、ポートを指定して、ローカルエンドポイントを作成
			try
			{
				IPAddress[] ip_adrs;
				// "localhost" で調べ
				ip_adrs = System.Net.Dns.GetHostAddresses("127.0.0.1");

				IPEndPoint localEP = new IPEndPoint(ip_adrs[0], m_port); // 何番目を使用するといいのか不明
				Bind(localEP);     // ローカルアドレスにソケットをバインド

				Listen(5);
			}
			catch (Exception e)
			{
				throw e;
			}

			// 新しいスレッドで受信待ち状態にして、メインのスレッドは制御を返す。
			m_listen_trd = new System.Threading.Thread(listenThreadTask);
			m_listen_trd.IsBackground = true;
			m_listen_trd.Start();
		}
		/* 接続要求の受け付けを繰り返す */
		private void listenThreadTask()
		{
			try
			{
				while (true)
				{
					// 非同期の受信待ち状態にする
					IAsyncResult ar = BeginAccept(new AsyncCallback(AcceptCallback), this);        
					// Waiting here keeps accepts sequential, so the next BeginAccept starts only
					// after the previous one completes. An exception, such as the socket being
					// closed, ends the loop silently.
					ar.AsyncWaitHandle.WaitOne();               
				}
			}
			catch
			{
			}
		}

		/* 非同期でクライアントからの接続要求を待つコールバックスメソッド */
		private void AcceptCallback(IAsyncResult ar)
		{
			TcpServer listener = (TcpServer)ar.AsyncState;
			Socket handler = null;

			// クライアントから接続要求を受信
			try
			{
				handler = listener.EndAccept(ar);
			}
			catch
			{
				return;
			}

			// 受信待ち状態に移る。
			StateObject state = new StateObject(handler, listener.m_func);
			try
			{
				// 非同期でクライアントからのデータ受信を待つ
				handler.BeginReceive(state.m_rcv_buff, 0, state.m_rcv_buff.Length, SocketFlags.None,
									new AsyncCallback(ReceiveCallback), state);
			}
			catch
			{
				// カレントのソケットをクローズ
				handler.Close();
			}
		}

		/* 非同期でクライアントからのデータ受信を待つコールバックスメソッド */
		private void ReceiveCallback(IAsyncResult ar)
		{
			StateObject state = (StateObject)ar.AsyncState;
			Socket handler = state.m_sock; // カレントのソケット
			int rcv_len;

			// クライアントからのデータ受信を終了
			try
			{
				rcv_len = handler.EndReceive(ar);
			}
			catch
			{
				// カレントのソケットをクローズ
				handler.Close();
				return;
			}

			if (rcv_len == 0)
			{
				// カレントのソケットをクローズ
				handler.Close();
				return;
			}

			// 受信データをストリームに保存
			string JsonString = null;
			state.m_rcv_stream.Write(state.m_rcv_buff, 0, rcv_len);
			// An empty receive queue marks the end of a message. For example, 1500 bytes arriving
			// as 1024 then 476 are decoded once, after the second chunk, if nothing more is
			// queued.
			if(state.m_sock.Available == 0)
			{
				JsonString = System.Text.Encoding.UTF8.GetString(state.m_rcv_stream.ToArray());
				try
				{
					if(JsonString == "<policy-file-request/>\0")
					{
						handler.Send(Encoding.UTF8.GetBytes(Properties.Settings.Default.PolicyFile + "\0"));
					}
					else
					{
						state.m_func.BeginInvoke(JsonString,new AsyncCallback(CommentCallback),null);
					}
				}
				catch
				{
				}
			}

			// 受信データをクリア
			if (JsonString != null)
			{
				state.Dispose();
				// A new state is built so the next message starts with an empty stream.
				state = new StateObject(state.m_sock, state.m_func);
			}

			// 非同期でクライアントからのデータ受信を待つ
			try
			{
				state.m_sock.BeginReceive(state.m_rcv_buff, 0, state.m_rcv_buff.Length, SocketFlags.None,
									new AsyncCallback(ReceiveCallback), state);
			}
			catch
			{
				// カレントのソケットをクローズ
				state.m_sock.Close();
			}
		}

		/* 非同期で呼び出したメソッドが終了させた時に呼び出されるコールバックメソッド */
		private void CommentCallback(IAsyncResult ar)
		{
			// EndInvoke completes the delegate call started in ReceiveCallback; an exception
			// thrown by the delegate would be rethrown here.
			System.Runtime.Remoting.Messaging.AsyncResult asyncobj = (System.Runtime.Remoting.Messaging.AsyncResult)ar;

			// 呼び出し先を判別
			CommentReceiver caller = (CommentReceiver)asyncobj.AsyncDelegate;

			// 処理終了 ( 処理が終わると自動的に呼ばれる )
			caller.EndInvoke(ar);
		}
	}
}
