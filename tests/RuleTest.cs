/*
 * Checks the spam rule and two string helpers directly, without the running form.
 */
using Xunit;

namespace FC2Live.Tests
{
	public class RuleTest
	{
		[Theory]
		[InlineData("太郎", "長いコメントです", "太郎", "次の長いコメント", true)]   // 同じ人の長いコメントが続く
		[InlineData("太郎", "長いコメントです", "花子", "ああああああああ", true)]   // 1 文字の繰り返し
		[InlineData("太郎", "長いコメントです", "花子", "わらわらわらわら", true)]   // 2 文字でできている
		[InlineData("太郎", "長いコメントです", "花子", "今日の配信も楽しみ", false)]
		[InlineData("太郎", "長いコメントです", "太郎", "短い", false)]
		public void IsArashi(string lastUser, string last, string user, string comment, bool arashi)
		{
			// With a limit of 5: repeats by one user, or text made of one or two distinct
			// characters, count as spam.
			Assert.Equal(arashi, FormMdiParent.IsArashi(new UserComment(lastUser, last), new UserComment(user, comment), 5));
		}

		[Fact]
		public void FileableNameReplacesOrDropsInvalidCharacters()
		{
			Assert.Equal("配信／録画", strconverter.FileableName("配信/録画\0"));
		}

		[Fact]
		public void ShortenCutsLongTextOnly()
		{
			// Text longer than the limit is cut to it and gets "..."; text at the limit is
			// unchanged.
			Assert.Equal("abc...", strconverter.Shorten("abcdef", 3));
			Assert.Equal("abc", strconverter.Shorten("abc", 3));
		}
	}
}
