// Stand-in for the PlayFab sign-in service: accounts kept in memory, each callback answered at once.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;

namespace PlayFab
{
    public enum PlayFabErrorCode
    {
        InvalidParams, AccountNotFound, AccountBanned, InvalidUsernameOrPassword,
        InvalidPassword, InvalidUsername, EmailAddressNotAvailable, UsernameNotAvailable
    }

    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails = new Dictionary<string, List<string>>();
    }

    public static class PlayFabSettings
    {
        public static string TitleId;
    }

    public static class PlayFabClientAPI
    {
        class Account { public string Username, Email, Password, DeviceId, DisplayName; }

        static readonly List<Account> accounts = new List<Account>();
        static Account current;

        public static void RegisterPlayFabUser(RegisterPlayFabUserRequest request,
            Action<RegisterPlayFabUserResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            // Beyond empty fields and duplicates nothing is checked, unlike PlayFab, which also
            // enforces username and password length limits.
            PlayFabError error = Missing(("Username", request.Username), ("Email", request.Email), ("Password", request.Password))
                ?? (accounts.Exists(a => a.Username == request.Username) ? Fail(PlayFabErrorCode.UsernameNotAvailable)
                : accounts.Exists(a => a.Email == request.Email) ? Fail(PlayFabErrorCode.EmailAddressNotAvailable) : null);
            if (error != null)
            {
                errorCallback(error);
                return;
            }
            accounts.Add(current = new Account { Username = request.Username, Email = request.Email, Password = request.Password });
            resultCallback(new RegisterPlayFabUserResult { Username = request.Username });
        }

        public static void LoginWithPlayFab(LoginWithPlayFabRequest request,
            Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Account account = accounts.Find(a => a.Username == request.Username);
            PlayFabError error = Missing(("Username", request.Username), ("Password", request.Password))
                ?? (account == null ? Fail(PlayFabErrorCode.AccountNotFound)
                : account.Password != request.Password ? Fail(PlayFabErrorCode.InvalidUsernameOrPassword) : null);
            if (error != null)
            {
                errorCallback(error);
                return;
            }
            current = account;
            resultCallback(new LoginResult());
        }

        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request,
            Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Account account = accounts.Find(a => a.DeviceId == request.AndroidDeviceId);
            if (account == null && !request.CreateAccount)
            {
                errorCallback(Fail(PlayFabErrorCode.AccountNotFound));
                return;
            }
            if (account == null)
                accounts.Add(account = new Account { DeviceId = request.AndroidDeviceId });
            current = account;
            resultCallback(new LoginResult());
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request,
            Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            // Nothing is checked here, whereas PlayFab rejects a display name that is taken or
            // outside 3 to 25 characters, and needs a signed-in player.
            current.DisplayName = request.DisplayName;
            resultCallback(new UpdateUserTitleDisplayNameResult());
        }

        static PlayFabError Missing(params (string name, string value)[] fields)
        {
            PlayFabError error = Fail(PlayFabErrorCode.InvalidParams);
            foreach (var field in fields)
                if (string.IsNullOrEmpty(field.value))
                    error.ErrorDetails[field.name] = new List<string> { field.name + " is required." };
            return error.ErrorDetails.Count > 0 ? error : null;
        }

        /// <summary>
        /// The message is just the code's name, where PlayFab sends a readable sentence.
        /// </summary>
        static PlayFabError Fail(PlayFabErrorCode code) => new PlayFabError { Error = code, ErrorMessage = code.ToString() };
    }
}

namespace PlayFab.ClientModels
{
    public class LoginWithPlayFabRequest { public string Username, Password, TitleId; }
    public class LoginWithAndroidDeviceIDRequest { public bool CreateAccount; public string AndroidDeviceId, AndroidDevice; }
    /// <summary>
    /// Empty here, while PlayFab's result carries the player id and a session ticket.
    /// </summary>
    public class LoginResult { }
    public class RegisterPlayFabUserRequest { public string Username, Email, Password; }
    public class RegisterPlayFabUserResult { public string Username; }
    public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
    public class UpdateUserTitleDisplayNameResult { }
}
