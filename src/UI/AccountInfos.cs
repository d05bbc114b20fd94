namespace UI
{
    /// <summary>What the login panel holds when login is clicked.</summary>
    public class LoginInfo
    {
        public string username;
        public string password;
        public bool rememberUsername;
    }

    /// <summary>What the register panel holds when register is clicked.</summary>
    public class RegisterInfo
    {
        public string email;
        public string nickName;
        public string password;
        public string repeatPassword;
    }

    public class RegisterViaSteamInfo
    {
        public string email;
        public string nickName;
    }

    public class RecoverInfo
    {
        public string email;
        public string captcha;
    }
}
