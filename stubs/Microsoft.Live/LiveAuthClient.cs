// Stand-in for the sign-in part of the Live Connect SDK (Microsoft.Live): a plain stand-in with no
// sign-in service behind it. The login URL names the scopes and the redirect; any code is exchanged
// for a new session whose refresh token goes to the IRefreshTokenHandler.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Microsoft.Live
{
    public interface IRefreshTokenHandler
    {
        Task SaveRefreshTokenAsync(RefreshTokenInfo tokenInfo);
        Task<RefreshTokenInfo> RetrieveRefreshTokenAsync();
    }

    public class RefreshTokenInfo
    {
        public RefreshTokenInfo(string refreshToken)
        {
            RefreshToken = refreshToken;
        }

        public string RefreshToken { get; private set; }
    }

    /// <summary>
    /// Holds only the two tokens, while the SDK's session also has members such as Expires.
    /// </summary>
    public class LiveConnectSession
    {
        internal LiveConnectSession(string refreshToken)
        {
            AccessToken = Guid.NewGuid().ToString("N");
            RefreshToken = refreshToken;
        }

        public string AccessToken { get; private set; }
        public string RefreshToken { get; private set; }
    }

    public class LiveLoginResult
    {
        internal LiveLoginResult(LiveConnectSession session)
        {
            Session = session;
        }

        public LiveConnectSession Session { get; private set; }
    }

    public class LiveAuthClient : INotifyPropertyChanged
    {
        private const string AuthUrl = "https://login.live.com/oauth20_authorize.srf";
        private const string LogoutUrl = "https://login.live.com/oauth20_logout.srf";
        private const string RedirectUrl = "https://login.live.com/oauth20_desktop.srf";

        private readonly string clientId;
        private readonly IRefreshTokenHandler handler;
        private LiveConnectSession session;

        public LiveAuthClient(string clientId, IRefreshTokenHandler refreshTokenHandler)
        {
            this.clientId = clientId;
            this.handler = refreshTokenHandler;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public LiveConnectSession Session
        {
            get { return session; }
            private set
            {
                session = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Session"));
            }
        }

        public string GetLoginUrl(IEnumerable<string> scopes)
        {
            return AuthUrl + "?client_id=" + Uri.EscapeDataString(clientId)
                + "&scope=" + Uri.EscapeDataString(string.Join(" ", scopes))
                + "&response_type=code&redirect_uri=" + Uri.EscapeDataString(RedirectUrl);
        }

        public string GetLogoutUrl()
        {
            return LogoutUrl + "?client_id=" + Uri.EscapeDataString(clientId)
                + "&redirect_uri=" + Uri.EscapeDataString(RedirectUrl);
        }

        // Done before the task is handed back, so a caller awaiting it on the UI thread goes on
        // at once, while the sign-in dialog is still open.
        public Task<LiveConnectSession> ExchangeAuthCodeAsync(string authorizationCode)
        {
            if (string.IsNullOrEmpty(authorizationCode))
            {
                throw new ArgumentException("authorizationCode");
            }
            LiveConnectSession s = new LiveConnectSession(Guid.NewGuid().ToString("N"));
            if (handler != null)
            {
                handler.SaveRefreshTokenAsync(new RefreshTokenInfo(s.RefreshToken)).Wait();
            }
            Session = s;
            return Task.FromResult(s);
        }

        public async Task<LiveLoginResult> InitializeAsync(IEnumerable<string> scopes)
        {
            // Unlike the SDK, a stored refresh token is not checked with any service: it yields a
            // session with a fresh random access token. The result has no Status, and with nothing
            // stored Session stays as it was.
            RefreshTokenInfo info = handler == null ? null : await handler.RetrieveRefreshTokenAsync();
            if (info != null)
            {
                Session = new LiveConnectSession(info.RefreshToken);
            }
            return new LiveLoginResult(Session);
        }
    }
}
