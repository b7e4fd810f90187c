/*
 * Pairs a user string with a comment string, both set by the constructor and writable afterward.
 */
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;

namespace FC2Live
{
    public class UserComment
    {
        public UserComment(string u, string c)
        {
            user = u;
            comment = c;
        }

        public string user { get; set; }
        public string comment { get; set; }
    }
}
