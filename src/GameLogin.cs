/*
 * Runs the account screen with PlayFab: username/password login, registration followed by a
 * display-name update, and guest login by Android device ID. Each success sets
 * PlayerController.PlayerName and loads transitionSceneName asynchronously. Each failure maps the
 * PlayFab error code to one of the inspector-editable messages shown in the login or registration
 * error text. The remember-me toggle stores an AutoLogin flag and the credentials in
 * ObscuredPrefs, and Start reads them back to prefill the login fields. OnSignInTapped and
 * OnSignUpTapped only switch which panel is visible.
 */
using UnityEngine;
using UnityEngine.UI;


using PlayFab;
using PlayFab.ClientModels;

using UnityEngine.SceneManagement;

using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameLogin : MonoBehaviour 
{
    private const string pattern = @"^([0-9a-zA-Z]([\+\-_\.][0-9a-zA-Z]+)*)+@(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]*\.)+[a-zA-Z0-9]{2,17})$";

    public GameObject login;
    public GameObject registration;

    public InputField loginUserNameInputTextField;
    public InputField loginPasswordInputTextField;
    public Text loginErrorText;

    public InputField registerUserNameInputTextField;
    public InputField registerEmailInputTextField;
    public InputField registerPasswordInputTextField;
    public InputField registerConfirmPasswordInputTextField;
    public Text registerErrorText;

    public Toggle rememberMeToggle;

    /// <summary>
    /// Assigned to PlayFabSettings.TitleId in Start and also sent with the username login request.
    /// </summary>
    public string titleId = "YOUR_TITLE_ID";
    public string transitionSceneName = "MainMenu";

    public string emailNotAvailableError = "That email address is already taken.";
    public string usernameNotAvailableError = "That username is already taken.";
    public string passwordUnderMinimumLengthError = "Password is invalid (6-24 characters).";
    public string passwordConfirmError = "Passwords do not match.";
    public string passwordSignInError = "Password is incorrect, try again.";
    public string usernameSignInError = "Incorrect username, try again.";
    public string usernameUnderMinimumLengthError = "Username is invalid (3-24 characters).";
    public string userNameAlreadyExists = "Username already exists.";

    public string invalidEmailError = "Invalid email address.";
    public string alreadyTakenEmailError = "Email is already taken.";

    public string wrongPasswordError = "Invalid Username or Password.";
    public string accountNotFoundError = "Account not found.";
    public string accountBannedError = "Account is banned.";

    /// <summary>
    /// Only these lower limits are checked locally before registering.
    /// </summary>
    public int minUsernameLength = 3;
    public int minPasswordLength = 6;

    void Start()
    {
        PlayFabSettings.TitleId = titleId;

        // Prefilling needs the AutoLogin flag set to 1 and, for each field, a stored value. The
        // fields are filled in, but no login is sent.
        bool rememberMe = ObscuredPrefs.HasKey("AutoLogin") && ObscuredPrefs.GetInt("AutoLogin", 0) == 1;

        if (rememberMe)
        {
            if (ObscuredPrefs.HasKey("Username"))
                loginUserNameInputTextField.text = ObscuredPrefs.GetString("Username");
            if (ObscuredPrefs.HasKey("Password"))
                loginPasswordInputTextField.text = ObscuredPrefs.GetString("Password");

            rememberMeToggle.isOn = true;
        }
    }

    public void OnLoginTapped()
    {
        string username = loginUserNameInputTextField.text;
        string password = loginPasswordInputTextField.text;

        LoginWithPlayFabRequest request = new LoginWithPlayFabRequest()
        {
            Username = username,
            Password = password,
            TitleId = titleId
        };

        PlayFabClientAPI.LoginWithPlayFab(request,
            (loginResult) =>
            {
                print("Logged in");

                // The toggle is stored as 1 or 0 on every successful login. Credentials are
                // written only when it is on; when it is off, the 0 flag makes Start skip the
                // prefill.
                ObscuredPrefs.SetInt("AutoLogin", System.Convert.ToInt32(rememberMeToggle.isOn));

                if (rememberMeToggle.isOn)
                {
                    ObscuredPrefs.SetString("Username", username);
                    ObscuredPrefs.SetString("Password", password);
                }

                PlayerController.PlayerName = username;

                SceneManager.LoadSceneAsync(transitionSceneName);
            },
            (loginError) =>
            {
                // Checks run in order and the first match wins. InvalidParams naming the username
                // is reported before InvalidParams naming the password, then the account and
                // credential codes are checked; any other code shows a generic message.
                if (loginError.Error == PlayFabErrorCode.InvalidParams
                    && loginError.ErrorDetails.ContainsKey("Username"))
                {
                    loginErrorText.text = usernameSignInError;
                }
                else if (loginError.Error == PlayFabErrorCode.InvalidParams
                    && loginError.ErrorDetails.ContainsKey("Password"))
                {
                    loginErrorText.text = passwordSignInError;
                }
                else if (loginError.Error == PlayFabErrorCode.AccountNotFound)
                {
                    loginErrorText.text = accountNotFoundError;
                }
                else if (loginError.Error == PlayFabErrorCode.AccountBanned)
                {
                    loginErrorText.text = accountBannedError;
                }
                else if (loginError.Error == PlayFabErrorCode.InvalidUsernameOrPassword)
                {
                    loginErrorText.text = wrongPasswordError;
                }
                else
                {
                    loginErrorText.text = "Unknown Error.";
                }
            });
    }

    /// <summary>
    /// Local rules run in this order and stop at the first failure: username length, email format,
    /// password length, confirmation match. Passing all of them clears the error text, and that
    /// empty text is what lets the request go out. An empty message field in the inspector would
    /// therefore let a failing form through.
    /// </summary>
    public void OnRegisterTapped()
    {
        if (registerUserNameInputTextField.text.Length < minUsernameLength)
        {
            registerErrorText.text = usernameUnderMinimumLengthError;
        }
        else if (!IsValidEmail())
        {
            registerErrorText.text = invalidEmailError;
        }
        else if (registerPasswordInputTextField.text.Length < minPasswordLength)
        {
            registerErrorText.text = passwordUnderMinimumLengthError;
        }
        else if (!IsValidPassword())
        {
            registerErrorText.text = passwordConfirmError;
        }

        else 
            registerErrorText.text = string.Empty;

        if (registerErrorText.text == string.Empty)
        {
            // Captured now so the success callback uses the name as it was typed at tap time.
            string userName = registerUserNameInputTextField.text;

            RegisterPlayFabUserRequest request = new RegisterPlayFabUserRequest()
            {
                Username = registerUserNameInputTextField.text,
                Email = registerEmailInputTextField.text,
                Password = registerPasswordInputTextField.text
            };

            PlayFabClientAPI.RegisterPlayFabUser(request,
                (registerResult) =>
                {
                    // The returned username becomes the display name. The scene loads only if this
                    // second call also succeeds; otherwise its error message is shown.
                    UpdateUserTitleDisplayNameRequest updateUserNameRequest = new UpdateUserTitleDisplayNameRequest()
                    {
                        DisplayName = registerResult.Username
                    };

                    PlayFabClientAPI.UpdateUserTitleDisplayName(updateUserNameRequest,
                        (updateUserTitleDisplayNameResult) =>
                        {
                            PlayerController.PlayerName = userName;

                            SceneManager.LoadSceneAsync(transitionSceneName);
                        },
                        (updateUserTitleDisplayNameError) =>
                        {
                            registerErrorText.text = updateUserTitleDisplayNameError.ErrorMessage;
                        });
                },
                (registerError) =>
                {
                    // Server rejections map to the local messages in order: password problems
                    // first, then username problems, then a taken email, then a taken username.
                    if ((registerError.Error == PlayFabErrorCode.InvalidParams
                        && registerError.ErrorDetails.ContainsKey("Password"))
                        || registerError.Error == PlayFabErrorCode.InvalidPassword)
                    {
                        registerErrorText.text = passwordUnderMinimumLengthError;
                    }
                    else if ((registerError.Error == PlayFabErrorCode.InvalidParams
                        && registerError.ErrorDetails.ContainsKey("Username"))
                        || registerError.Error == PlayFabErrorCode.InvalidUsername)
                    {
                        registerErrorText.text = usernameUnderMinimumLengthError;
                    }
                    else if (registerError.Error == PlayFabErrorCode.EmailAddressNotAvailable)
                    {
                        registerErrorText.text = alreadyTakenEmailError;
                    }
                    else if (registerError.Error == PlayFabErrorCode.UsernameNotAvailable)
                    {
                        registerErrorText.text = userNameAlreadyExists;
                    }
                    else
                    {
                        registerErrorText.text = "Unknown Error.";
                    }
                });
            }
     }

    public void OnSignInTapped()
    {
        login.SetActive(true);
        registration.SetActive(false);
    }

    public void OnSignInAsAGuestTapped()
    {
        // With CreateAccount true, a PlayFab account is created when none is linked to this device
        // identifier.
        LoginWithAndroidDeviceIDRequest request = new LoginWithAndroidDeviceIDRequest()
        {
            CreateAccount = true,
            AndroidDeviceId = SystemInfo.deviceUniqueIdentifier,
            AndroidDevice = SystemInfo.deviceModel
        };

        PlayFabClientAPI.LoginWithAndroidDeviceID(request,
            (result) =>
            {
                // The name is built from the device identifier, so each device gets its own guest
                // name.
                PlayerController.PlayerName = "Guest " + SystemInfo.deviceUniqueIdentifier;
                
                SceneManager.LoadSceneAsync(transitionSceneName);
            },
            (error) =>
            {
                print(error.ErrorMessage);
                loginErrorText.text = error.ErrorMessage;
            });
    }

    public void OnSignUpTapped()
    {
        login.SetActive(false);
        registration.SetActive(true);
    }

    private bool IsValidEmail()
    {
        // The pattern is compiled on each call and applied only to the registration email field.
        Regex r = new Regex(pattern);
        return r.IsMatch(registerEmailInputTextField.text);
    }

    private bool IsValidPassword()
    {
        // Only checks that the two entries match; length is checked separately in
        // OnRegisterTapped.
        return registerPasswordInputTextField.text == registerConfirmPasswordInputTextField.text;
    }
}
