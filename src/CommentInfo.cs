/*
 * Data contracts for a JSON comment feed: CommentLog wraps an array of CommentInfo entries, each
 * carrying the poster, comment text, time and tip details.
 */
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;

namespace FC2Live
{
	[DataContract]
	public class CommentLog
	{
		/// <summary>
		/// Without a Name on DataMember, the serializer matches the member name, so "log" must
		/// equal the JSON key exactly.
		/// </summary>
		[DataMember]
		public CommentInfo[] log { get; set; }
	}

	//->http://live.fc2.com/api/getChannelComment.php?chanel_id=ch.fc2.us/?token=<token>&_=1424397071456
	[DataContract]
	public class CommentInfo
	{
		[DataMember]
		public string username { get; set; }    //username

        [DataMember]
        public string channel { get; set; }

		[DataMember]
		public int ng_flg { get; set; }

		/// <summary>
		/// A missing key leaves this property null rather than empty.
		/// </summary>
		[DataMember]
		public string comment { get; set; }     //comment

		[DataMember]
		public string time { get; set; }        //timeを基にして、0.1秒ごとの現在時刻を書き込むとき比較チェックしているので変更不可

		[DataMember]
		public int tip { get; set; }            //tip/アイテム購入

		[DataMember]
		public int tip_total { get; set; }      //総tip額

		[DataMember]
		public string tip_username { get; set; }

		[DataMember]
		public string userid_hash { get; set; }	//同じハッシュ値はＮＧワードなどの処理に利用できる
	}
}
