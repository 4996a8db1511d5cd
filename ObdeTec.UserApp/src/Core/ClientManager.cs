/*
 * Hands out Client instances. Client reuses one shared instance pointed at AppConsts.HostUrl, and
 * LoginClient builds a fresh one each time.
 */
using System;
using System.Text;

namespace ObdeTec.UserApp.Core
{
    public class ClientManager
    {
        private static Client client;
        private static Client loginClient;
        public static Client Client
        {
            get
            {
                // Preferences.Init must run first, or UserPreferences is still null here and this
                // throws.
                var cookie = Preferences.UserPreferences.GetString(PreferencesName.Cookie);
                // With no stored cookie, every read replaces the shared client, so a signed-out
                // session never keeps an old client.
                if (client == null || string.IsNullOrEmpty(cookie))
                {
                     client = new Client(new Uri(AppConsts.HostUrl));
                }
                return client;
            }
        }
        public static Client LoginClient
        {
            get
            {
                // A new instance on each read, built without the base address.
                loginClient = new Client();
                return loginClient;
            }
        }
        public ClientManager()
        {

        }
    }
}
