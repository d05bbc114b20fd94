// Stand-in for NitoriNetwork's PublicBasicUserInfo: what the server tells anyone about a user.
namespace NitoriNetwork.Common
{
    public class PublicBasicUserInfo
    {
        public long UID { get; set; }
        public string Name { get; set; }
    }
}
