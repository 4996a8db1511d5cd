// Stand-in for the phone platform's preference store (IUserPreferences), which the phone apps
// supply and which is not part of this repository: a string store kept in memory.
using System.Collections.Generic;
using ObdeTec.UserApp.Cross;

namespace ObdeTec.Stubs
{
    public class MemoryPreferences : IUserPreferences
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public void SetString(string key, string value)
        {
            values[key] = value;
        }

        public string GetString(string key)
        {
            return values.TryGetValue(key, out var value) ? value : null;
        }

        public void DeleteString(string key)
        {
            values.Remove(key);
        }
    }
}
