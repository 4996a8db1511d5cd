/*
 * A string key-value store that Preferences reads and clears through.
 */
namespace ObdeTec.UserApp.Cross
{
    public interface IUserPreferences
    {
        void SetString(string key, string value);
        string GetString(string key);
        void DeleteString(string key);
    }
}
