// Stand-in for the Facebook SDK (Facebook.Unity, and Facebook.Unity.Example.LogView), with no
// network behind it: Init calls back at once, a login always logs in and calls back, and a shared
// link or a log line is printed.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult { }

    public interface ILoginResult : IResult { }

    public interface IShareResult : IResult { }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; private set; }

        internal string userId;

        internal static void LogIn() => CurrentAccessToken = new AccessToken { userId = "player" };

        public override string ToString() => "AccessToken for " + userId;
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            AccessToken.LogIn();
            Console.WriteLine("[facebook] logged in with " + string.Join(", ", permissions));
            callback(new LoginResult());
        }

        /// <summary>
        /// The callback is never called here, unlike the Facebook SDK, which reports the share's
        /// result to it.
        /// </summary>
        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback = null)
        {
            Console.WriteLine("[facebook] shared " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\"");
        }

        class LoginResult : ILoginResult
        {
            public override string ToString() => "Login result: " + AccessToken.CurrentAccessToken;
        }
    }
}

namespace Facebook.Unity.Example
{
    public class LogView
    {
        public static void AddLog(string log) => Console.WriteLine("[facebook] " + log);
    }
}
