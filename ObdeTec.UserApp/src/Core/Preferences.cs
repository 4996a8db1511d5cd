/*
 * Keeps a static IUserPreferences set by Init, plus the key names used with it. Clear removes the
 * session entries.
 */
using ObdeTec.UserApp.Cross;

namespace ObdeTec.UserApp.Core
{
    public class Preferences
    {
        public static IUserPreferences UserPreferences { get; private set; }
        public static void Init(IUserPreferences userPreferencesImpl)
        {
            UserPreferences = userPreferencesImpl;
        }
        /// <summary>
        /// Throws if Init has not run, since UserPreferences is still null.
        /// </summary>
        public static void Clear()
        {
            UserPreferences.DeleteString(PreferencesName.Cookie);
            UserPreferences.DeleteString(PreferencesName.SignInCode);
        }
    }

    public class PreferencesName
    {
        public static string Cookie = "Cookie";
        /// <summary>
        /// The sign-in entry is stored under the key "Data".
        /// </summary>
        public static string SignInCode = "Data";
    }
}
