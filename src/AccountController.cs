using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Platform that the user is signed into.
/// </summary>
public enum UserPlatform
{
    None,
    Steam,
    Epic
}

/// <summary>
/// Data passed to backend server for creating new account
/// </summary>
public class NewAccountWebData
{
    /// <summary>
    /// JsonUtility serializes these public fields as the request body.
    /// </summary>
    public string accountName;
    public string password;
    public string email;
    /// <summary>
    /// Create and update PUT to the same AccountsWebEndpoint, and this flag is the only thing that
    /// tells them apart.
    /// </summary>
    public bool isNew = true;
}

/// <summary>
/// Data passed to backend server for updating an existing account
/// </summary>
public class UpdateAccountWebData :
    NewAccountWebData
{
    public UpdateAccountWebData()
    {
        //it's not new
        isNew = false;
    }
}
public class AccountController : MonoBehaviour
{
    #region - Vars -

    /// <summary>
    /// Platform that the local player is signed in to.
    /// </summary>
    public UserPlatform UserPlatform { get; private set; }

    /// <summary>
    /// Account name that is signed in.
    /// </summary>
    public string SignedInAccountName { get; private set; }

    /// <summary>
    /// Password that is signed in.
    /// </summary>
    public string SignedInPassword { get; private set; }

    /// <summary>
    /// The guest name to use whenever we are forced into a guest session.
    /// </summary>
    public string GuestName { get; set; }

    /// <summary>
    /// The email to use whenever we are forced into a guest session.
    /// </summary>
    public string GuestEmail { get; set; }

    /// <summary>
    /// This is the base for the check GET ("{endpoint}/{name}/") and the target of both PUTs.
    /// </summary>
    public string AccountsWebEndpoint;
    public string SignInWebEndpoint;

    /// <summary>
    /// Set to true only after a create or update returns 200. SignOut clears it.
    /// </summary>
    private bool _onlineCheckComplete;

    #endregion

    #region - Events -

    /// <summary>
    /// Raised when the AccountController is ready.
    /// </summary>
    public event Action Ready;

    /// <summary>
    /// Raised when account is successfully signed in with the server (login and create account successful)
    /// </summary>
    public event Action<string, string> SignInOnlineSuccess;

    /// <summary>
    /// Raised when the new account/login fails
    /// </summary>
    public event Action CreateAccountFail;

    /// <summary>
    /// Raised when account player check is complete when this session is signed in
    /// </summary>
    public event Action<AccountCheckStatus, string, string> PostSignInAccountCheckComplete;

    #endregion

    #region - Init -

    void Start()
    {
        // Subscribed before GuestSignIn so that the result of the check is routed to create or
        // update.
        PostSignInAccountCheckComplete += OnPostSignInAccountCheckComplete;
        this.UserPlatform = UserPlatform.None;
        GuestSignIn();

        //raise event
        if (Ready != null)
        {
            // Ready fires as soon as the check has started, not when it finishes, so
            // IsSignedInOnline can still be false here.
            Ready();
        }
    }

    private void GuestSignIn()
    {
        // Every guest session uses this same fixed name and password. GuestName and GuestEmail are
        // not read here.
        string userName = "Guest";
        string password = "guest";

        StartPostSignInAccountCheck(userName, password);
    }

    /// <summary>
    /// Called when sign in is complete but before we let our player enter new account info
    /// </summary>
    /// <param name="status"></param>
    /// <param name="accountName"></param>
    /// <param name="password"></param>
    private void OnPostSignInAccountCheckComplete(AccountCheckStatus status, string accountName, string password)
    {
        Debug.Log(string.Format("$$$ OnPostSignInAccountCheckComplete - stat {0}, acc {1}", 
            status, accountName));

        // Any non-200 result, including a failed connection, is treated as "no account" and leads
        // to a create. accountName already carries the platform prefix, and it is also passed as
        // the email.
        if (status == AccountCheckStatus.Success)
        {
            Debug.Log("$$$    UPDATE");
            UpdateAccount(accountName, password, accountName);
        }
        else
        {
            Debug.Log("$$$    CREATE NEW");
            CreateAccount(accountName, password, accountName);
        }
    }

    #endregion

    #region - Signed In Info -

    /// <summary>
    /// Is the player signed into an account?
    /// </summary>
    public bool IsSignedIn
    {
        get
        {
            // Depends only on the name. The online check is tracked separately by
            // IsSignedInOnline.
            return !string.IsNullOrEmpty(SignedInAccountName);
        }
    }

    /// <summary>
    /// Is the player signed into an account and the web profile has been checked and 
    /// setup ect. 
    /// </summary>
    public bool IsSignedInOnline
    {
        get
        {
            return IsSignedIn && _onlineCheckComplete;
        }
    }

    /// <summary>
    /// Signs the account out by clearing the current account info.
    /// </summary>
    /// <param name="deleteSavedCredentials"></param>
    public void SignOut(bool deleteSavedCredentials)
    {
        _onlineCheckComplete = false;
        SignedInAccountName = null;
        SignedInPassword = null;
    }

    #endregion

    #region - Account -

    public void UpdateAccount(string accountName, string password, string email)
    {
        StartCoroutine(UpdateAccountOnServer(accountName, password, email));
    }

    /// <summary>
    /// Request new account from backend server. 
    /// If a failure occurs, <see cref="CreateAccountFail"/> is raised.
    /// </summary>
    public void CreateAccount(string accountName, string password, string email)
    {
        StartCoroutine(CreateAccountOnServer(accountName, password, email));
    }

    private void StartPostSignInAccountCheck(string accountName, string password)
    {
        StartCoroutine(CheckAccountOnServer(accountName, password));
    }

    private IEnumerator CheckAccountOnServer(string accountName, string password)
    {
        Debug.Log("$$$ CheckAccountOnServer - acc " + accountName);

        AccountCheckStatus status = AccountCheckStatus.Unknown;
        string accountNameWithPrefix = GetAccountNameWithPrefix(accountName);
        // With platform None and the name "Guest", this becomes "{AccountsWebEndpoint}/np$Guest/".
        var url = string.Format("{0}/{1}/", AccountsWebEndpoint, accountNameWithPrefix);
        using (UnityWebRequest web = UnityWebRequest.Get(url))
        {
            yield return web.Send();

            // Only exactly 200 counts as an existing account. A network error reports code 0 and
            // becomes Failure.
            if (web.responseCode != 200)
            {
                //error
                Debug.Log(string.Format("$$$    Failure - response code {0}", web.responseCode));
                status = AccountCheckStatus.Failure;
            }
            else
            {
                Debug.Log(string.Format("$$$    Success - response code {0}", web.responseCode));
                status = AccountCheckStatus.Success;
            }

            if (PostSignInAccountCheckComplete != null)
            {
                // Listeners receive the prefixed name, not the name that was passed in.
                PostSignInAccountCheckComplete(status, accountNameWithPrefix, password);
            }
        }

    }

    private IEnumerator UpdateAccountOnServer(string accountName, string password, string email)
    {
        // The password and email are trimmed here, and a null value throws. The account name is
        // not trimmed again.
        password = password.Trim();
        email = email.Trim();

        //build our update account data
        var updatedAccount = new UpdateAccountWebData
        {
            accountName = accountName,
            password = password,
            email = email,
        };

        //serialize object into json format for web data passing...
        var dataAsJson = JsonUtility.ToJson(updatedAccount);

        Debug.Log("$$$ UpdateAccountOnServer - acc " + accountName + ", at " + AccountsWebEndpoint);

        //when updating account on server result came back, build response object with data to 
        //pass around the action, and raise our complete event
        using (UnityWebRequest web = UnityWebRequest.Put(AccountsWebEndpoint, dataAsJson))
        {
            //format json correctly so server can read it
            web.SetRequestHeader("Content-Type", "application/json");

            yield return web.Send();

            // A failed update also raises CreateAccountFail, because there is no separate
            // update-failure event.
            if (web.responseCode != 200) //anything but 200 == fail
            {
                //error
                Debug.Log(string.Format("$$$    Failed: {0}, code {1}", web.downloadHandler.text, web.responseCode));
                if (CreateAccountFail != null)
                {
                    CreateAccountFail();
                }
            }
            else
            {
                //complete - signed in!
                _onlineCheckComplete = true;
                // The signed-in state is stored only on success, and it keeps the trimmed
                // password.
                SignedInAccountName = accountName;
                SignedInPassword = password;

                if (SignInOnlineSuccess != null) { SignInOnlineSuccess(accountName, password); }
            }
        }
    }

    private IEnumerator CreateAccountOnServer(string accountName, string password, string email)
    {
        password = password.Trim();
        email = email.Trim();

        //build our new account data
        var newAccount = new NewAccountWebData
        {
            accountName = accountName,
            password = password,
            email = email,
        };

        //serialize object into json format for web data passing...
        var dataAsJson = JsonUtility.ToJson(newAccount);

        Debug.Log("$$$ CreateAccountOnServer - acc " + accountName + ", at " + AccountsWebEndpoint);
        using (UnityWebRequest web = UnityWebRequest.Put(AccountsWebEndpoint, dataAsJson))
        {
            //format json correctly so server can read
            web.SetRequestHeader("Content-Type", "application/json");

            yield return web.Send();

            if (web.responseCode != 200) //anything but 200 == fail
            {
                //error
                Debug.Log(string.Format("$$$    Failed: {0}, code {1}", web.downloadHandler.text, web.responseCode));
                if (CreateAccountFail != null)
                {
                    CreateAccountFail();
                }
            }
            else
            {
                //complete - signed in!
                _onlineCheckComplete = true;
                SignedInAccountName = accountName;
                SignedInPassword = password;

                if (SignInOnlineSuccess != null) { SignInOnlineSuccess(accountName, password); }
            }
        }
    }

    private string GenerateRandomPassword()
    {
        //generate random password string
        return Guid.NewGuid().ToString();
    }

    #endregion

    #region - Utils -
    /// <summary>
    /// Add a prefix to account name to identify what platform
    /// the account is on.
    /// </summary>
    public string GetAccountNameWithPrefix(string accountName)
    {
        // The name is trimmed first. Steam names are returned without a prefix, so "  Guest " with
        // platform None becomes "np$Guest".
        accountName = accountName.Trim();

        switch (this.UserPlatform)
        {
            case UserPlatform.Steam:
                return accountName;

            case UserPlatform.Epic:
                return "ep$" + accountName;

            case UserPlatform.None:
                return "np$" + accountName;

            default:
                // Reached only for values that are not one of the three declared platforms.
                throw new Exception(string.Format("Unknown user platform: {0}", this.UserPlatform));
        }
    }

    /// <summary>
    /// Remove the platform prefix from the username and prepare it for
    /// displaying to the user.
    /// </summary>
    public static string GetAccountDisplayNameForUi(string accountName)
    {
        accountName = accountName.Trim();

        // The prefix is stripped before the length check. A Steam name that happens to start with
        // "ep$" or "np$" is stripped too.
        if(accountName.StartsWith("ep$") || accountName.StartsWith("np$"))
        {
            accountName = accountName.Remove(0, 3); //remove prefix
        }

        // Names longer than 20 characters are cut to 17 characters plus "...", which keeps them at
        // 20. For example, a 25-character name becomes 20.
        if(accountName.Length > 20)
        {
            accountName = accountName.Substring(0, 17) + "...";
        }

        return accountName;
    }

    /// <summary>
    /// Return the account database name for displaying in the ui.
    /// </summary>
    public string GetSignedInAccountDisplayNameForUi()
    {
        // Throws instead of returning an empty name when nobody is signed in.
        if(string.IsNullOrWhiteSpace(SignedInAccountName))
        {
            throw new Exception("SignedInAccountName is not set.");
        }

        return GetAccountDisplayNameForUi(SignedInAccountName);
    }

    #endregion

    /// <summary>
    /// Parse/setup params passed to launcher on
    /// "The launcher will launch your game with <parameter>=<value>"
    /// using command line arguments (in the format param=value) and
    /// store them in a dictionary for quick lookup.
    /// </summary>
    /// <returns>The parsed command line args/params as a Dictionary of param=value.</returns>
    private Dictionary<string, string> GetCommandLine()
    {
        var commandline = new Dictionary<string, string>();
        Debug.Log(">_ GetCommandLine()");
        // Keys are lowercased and values trimmed, so "Mode= Fast" gives key "mode" and value
        // "Fast". Arguments with more than one '=' are skipped, and a repeated key keeps the last
        // value.
        var arguments = Environment.GetCommandLineArgs();
        foreach (var arg in arguments)
        {
            Debug.Log("  raw: " + arg);

            if (arg.Contains("="))
            {
                var splitString = arg.Split('=');
                if (splitString.Length == 2)
                {
                    var key = splitString[0].ToLower();
                    var value = splitString[1].Trim();
                    Debug.Log("  add - key: " + key + ", val: " + value);

                    commandline[key] = value;
                }
            }
        }

        return commandline;
    }
}
