/*
 * Carries the four values a new account is registered with, all set by its one constructor and
 * kept as public fields.
 */
namespace Game
{
    /// <summary>
    /// What a new account is registered with.
    /// </summary>
    public class AccountInfo
    {
        public string password;
        public string email;
        public string nickName;
        public string language;

        /// <summary>
        /// All four parameters are strings taken by position, password first, so a call that swaps
        /// two of them still compiles.
        /// </summary>
        public AccountInfo(string password, string email, string nickName, string language)
        {
            this.password = password;
            this.email = email;
            this.nickName = nickName;
            this.language = language;
        }
    }
}
