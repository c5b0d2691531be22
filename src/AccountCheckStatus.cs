/// <summary>
/// Outcome of the account check that AccountController runs after signing in.
/// </summary>
public enum AccountCheckStatus
{
    Unknown,
    Success,
    Failure
}
