/*
 * Checks the state right after startup: the announced and spoken version, the tiled background,
 * and the reply to a policy request on the comment port.
 */
using System.Drawing;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Xunit;

namespace FC2Live.Tests
{
	public class StartTest
	{
		[Fact]
		public void StartsAndAnnouncesItsVersion()
		{
			var form = App.Form;
			string version = "FC2Live バージョン " + typeof(FormMdiParent).Assembly.GetName().Version;
			// Captured in Load, before anything can overwrite the status bar.
			Assert.Equal(version, App.StartStatus);
			Assert.Contains(version + "が起動しました", App.Talk);
			// Image1 と Image2 を 2x2 に並べた背景
			Assert.Equal(new Size(240, 180), App.Get(() => form.BackgroundImage.Size));
		}

		[Fact]
		public void AnswersTheFlashPolicyRequest()
		{
			Assert.NotNull(App.Form);
			using (var client = new TcpClient("127.0.0.1", App.Port))
			{
				var stream = client.GetStream();
				var request = Encoding.UTF8.GetBytes("<policy-file-request/>\0");
				stream.Write(request, 0, request.Length);
				var answer = new StringBuilder();
				int b;
				while ((b = stream.ReadByte()) > 0) answer.Append((char)b);
				// The reply is read byte by byte up to the first zero byte, which must end it.
				Assert.Equal(Properties.Settings.Default.PolicyFile, answer.ToString());
				Assert.Equal(0, b);
			}
		}
	}
}
