namespace Elk.Core
{
    /// <summary>
    /// An action a user may perform, as listed by IUserActionProvider.
    /// </summary>
    public class UserAction
    {
    }
}
