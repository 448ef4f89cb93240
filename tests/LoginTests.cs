/*
 * Tests the login screen by filling its input fields and calling its tap handlers. Results are
 * read from the error texts, ObscuredPrefs, PlayerController.PlayerName and
 * SceneManager.requested, which holds the scene asked to load. Several tests null requested or
 * PlayerName before the step under test, so that values left by an earlier successful Register
 * cannot satisfy the assertions.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoginTests : SceneTest
{
    /// <summary>
    /// The lookup runs on every access, so after Scene.Build it returns the new scene's GameLogin.
    /// </summary>
    GameLogin Login => Find<GameLogin>("GameLogin");

    /// <summary>
    /// The confirmation is passed separately so that mismatched passwords can be tested.
    /// </summary>
    void Register(string username, string email, string password, string confirmPassword)
    {
        Login.registerUserNameInputTextField.text = username;
        Login.registerEmailInputTextField.text = email;
        Login.registerPasswordInputTextField.text = password;
        Login.registerConfirmPasswordInputTextField.text = confirmPassword;
        Login.OnRegisterTapped();
    }

    void LogIn(string username, string password)
    {
        Login.loginUserNameInputTextField.text = username;
        Login.loginPasswordInputTextField.text = password;
        // Every LogIn ticks remember me, which is what stores AutoLogin and the credentials.
        Login.rememberMeToggle.isOn = true;
        Login.OnLoginTapped();
    }

    [Fact]
    public void KnownUserLogsInAndIsRemembered()
    {
        Register("ann", "ann@example.com", "secret1", "secret1");
        // Register already sets PlayerName and requests MainMenu, as the registering test shows,
        // so both are cleared first.
        SceneManager.requested = PlayerController.PlayerName = null;
        LogIn("ann", "secret1");
        Assert.Contains("Logged in", output.ToString());
        Assert.Equal(1, ObscuredPrefs.GetInt("AutoLogin"));
        Assert.Equal(("ann", "secret1"), (ObscuredPrefs.GetString("Username"), ObscuredPrefs.GetString("Password")));
        Assert.Equal("ann", PlayerController.PlayerName);
        Assert.Equal("MainMenu", SceneManager.requested);
    }

    [Fact]
    public void RememberedLoginFillsAFreshLoginScreen()
    {
        Register("ben", "ben@example.com", "secret1", "secret1");
        LogIn("ben", "secret1");
        // A fresh GameLogin is built, and its fields must come back filled from what the login
        // saved.
        Scene.Build();
        Assert.Equal(("ben", "secret1"), (Login.loginUserNameInputTextField.text, Login.loginPasswordInputTextField.text));
        Assert.True(Login.rememberMeToggle.isOn);
    }

    /// <summary>
    /// With bob registered, the rows cover an empty username, an empty password, an unknown account
    /// ("nobody") and a known user with the wrong password.
    /// </summary>
    [Theory]
    [InlineData("", "secret1", "Incorrect username, try again.")]
    [InlineData("bob", "", "Password is incorrect, try again.")]
    [InlineData("nobody", "secret1", "Account not found.")]
    [InlineData("bob", "wrong12", "Invalid Username or Password.")]
    public void LoginErrorsShowTheirMessage(string username, string password, string error)
    {
        Register("bob", "bob@example.com", "secret1", "secret1");
        // Cleared so the assertion below can show that a failed login asks for no scene.
        SceneManager.requested = null;
        LogIn(username, password);
        Assert.Equal(error, Login.loginErrorText.text);
        Assert.Null(SceneManager.requested);
    }

    [Fact]
    public void RegisteringMakesTheAccountAndLoadsMainMenu()
    {
        Register("erin", "erin@example.com", "secret1", "secret1");
        Assert.Equal(("", "erin"), (Login.registerErrorText.text, PlayerController.PlayerName));
        Assert.Equal("MainMenu", SceneManager.requested);
    }

    /// <summary>
    /// "al" has 2 characters, under the minimum of 3, "carl@example" fails the email check, and
    /// "short" has 5 characters, under 6. The last two rows reuse dora's username or email.
    /// </summary>
    [Theory]
    [InlineData("al", "al@example.com", "secret1", "secret1", "Username is invalid (3-24 characters).")]
    [InlineData("carl", "carl@example", "secret1", "secret1", "Invalid email address.")]
    [InlineData("carl", "carl@example.com", "short", "short", "Password is invalid (6-24 characters).")]
    [InlineData("carl", "carl@example.com", "secret1", "secret2", "Passwords do not match.")]
    [InlineData("dora", "other@example.com", "secret1", "secret1", "Username already exists.")]
    [InlineData("other", "dora@example.com", "secret1", "secret1", "Email is already taken.")]
    public void RegisterErrorsShowTheirMessage(string username, string email, string password, string confirmPassword, string error)
    {
        // Dora is registered first so the duplicate rows have an account to clash with.
        Register("dora", "dora@example.com", "secret1", "secret1");
        SceneManager.requested = null;
        Register(username, email, password, confirmPassword);
        Assert.Equal(error, Login.registerErrorText.text);
        Assert.Null(SceneManager.requested);
    }

    [Fact]
    public void GuestSignsInWithTheDeviceId()
    {
        Login.OnSignInAsAGuestTapped();
        // A guest's name is "Guest " followed by the device's unique identifier.
        Assert.Equal("Guest " + SystemInfo.deviceUniqueIdentifier, PlayerController.PlayerName);
        Assert.Equal("MainMenu", SceneManager.requested);
    }

    [Fact]
    public void SignUpAndSignInSwitchPanels()
    {
        Login.OnSignUpTapped();
        // Sign up shows the registration panel and hides login, and sign in reverses this.
        Assert.True(Login.registration.activeSelf && !Login.login.activeSelf);
        Login.OnSignInTapped();
        Assert.True(Login.login.activeSelf && !Login.registration.activeSelf);
    }
}
