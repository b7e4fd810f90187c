/*
 * Opens dialogs through the main menu and drives them on the form thread. The click starts with
 * BeginInvoke because ShowDialog blocks its handler until the dialog closes. Invoke still reaches
 * the dialog meanwhile, and EndInvoke afterwards waits for the handler to finish.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FC2Live.Tests
{
	public class DialogTest
	{
		/// <summary>
		/// The pending menu click, which each test ends after closing its dialog.
		/// </summary>
		static IAsyncResult click;

		// メニューから開いたダイアログ (ShowDialog の間も Invoke は通る)
		static T Open<T>(string menu) where T : Form
		{
			click = App.Form.BeginInvoke((Action)(() => App.Menu(menu).PerformClick()));
			// Application.OpenForms lists the modal dialog once ShowDialog has shown it.
			App.Wait(() => Application.OpenForms.OfType<T>().Any());
			return App.Get(() => Application.OpenForms.OfType<T>().First());
		}

		[Fact]
		public void OptionsAreSavedOnOk()
		{
			var option = Open<FormOption>("オプション(&O)...");
			App.Do(() => option.checkBox_ArashiFilter.Checked = true);
			// Ticking the filter is expected to enable both length fields through the
			// CheckedChanged handler.
			Assert.True(App.Get(() => option.numericUpDown1.Enabled && option.numericUpDown2.Enabled));
			App.Do(() =>
			{
				option.numericUpDown1.Value = 7;
				option.numericUpDown2.Value = 40;
				option.checkBox_TipSound.Checked = false;
				((Button)option.AcceptButton).PerformClick();
			});
			App.Form.EndInvoke(click);
			var settings = Properties.Settings.Default;
			// The lengths are stored unsigned, so they are compared as 7u and 40u.
			Assert.Equal(new object[] { 7u, 40u, false }, new object[] { settings.CommentLength, settings.TalkLength, settings.TipSound });
			// Restores the values other tests rely on: filter off and tip sound on.
			settings.CommentLength = 0;
			settings.TipSound = true;
		}

		[Fact]
		public void UntickingTheSpamFilterDisablesItsLengthsAndCancelKeepsTheSettings()
		{
			Properties.Settings.Default.CommentLength = 3;
			var option = Open<FormOption>("オプション(&O)...");
			App.Do(() => option.checkBox_ArashiFilter.Checked = false);
			Assert.False(App.Get(() => option.numericUpDown1.Enabled || option.numericUpDown2.Enabled));
			App.Do(() => ((Button)option.CancelButton).PerformClick());
			App.Form.EndInvoke(click);
			// Cancel must leave the earlier value of 3 untouched.
			Assert.Equal(3u, Properties.Settings.Default.CommentLength);
			Properties.Settings.Default.CommentLength = 0;
		}

		[Fact]
		public void AboutShowsProductVersionAndLogo()
		{
			var about = Open<AboutBox1>("バージョン情報(&A)...");
			var texts = App.Get(() => about.Controls.Cast<Control>().Select(c => c.Text).ToArray());
			Assert.Contains("FC2生米", texts);
			Assert.Contains("バージョン " + typeof(FormMdiParent).Assembly.GetName().Version, texts);
			// The designer leaves this picture box empty, so an image proves it was set at run
			// time.
			Assert.NotNull(App.Get(() => ((PictureBox)about.Controls["logoPictureBox"]).Image));
			App.Do(() => ((Button)about.AcceptButton).PerformClick());
			App.Form.EndInvoke(click);
		}
	}
}
