// 棒読みちゃん (BouyomiChan) の クライアントライブラリ FNF.Utility.BouyomiChanClient の代役。
// 本物は棒読みちゃんに読み上げを依頼するが、ここでは読み上げる文を 1 行ずつ標準出力に書く。
using System;

namespace FNF.Utility
{
	public enum VoiceType
	{
		Machine1
	}

	public class BouyomiChanClient : IDisposable
	{
		public void AddTalkTask(string text)
		{
			Console.WriteLine(text);
		}

		public void AddTalkTask(string text, int speed, int volume, VoiceType voice)
		{
			// Speed, volume and voice are ignored, unlike the real client.
			Console.WriteLine(text);
		}

		// 読み上げ待ちを持たないので消すものはない
		public void ClearTalkTasks()
		{
		}

		public void Dispose()
		{
		}
	}
}
