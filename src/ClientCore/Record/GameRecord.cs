using UnityEngine;

namespace ClientCore
{
    /// <summary>The settings that are saved as text and read back.</summary>
    public interface ISettingInterface
    {
        void Clear();
        string Format();
        void Parse(string s);
    }

    /// <summary>
    /// The player's record. It is read from PlayerPrefs the first time it is asked for, so a new
    /// start continues where the last one stopped, and written back by SaveUser.
    /// </summary>
    public class GameRecord : TSingleton<GameRecord>
    {
        private const string UserKey = "UserSetting";

        private UserSetting _user;

        private GameRecord()
        {
        }

        public static UserSetting User
        {
            get { return Singleton.LoadUser(); }
        }

        private UserSetting LoadUser()
        {
            if (_user == null)
            {
                _user = new UserSetting();
                _user.Parse(PlayerPrefs.GetString(UserKey, string.Empty));
            }
            return _user;
        }

        /// <summary>Stores the record; flush writes PlayerPrefs to disk at once rather than when the game quits.</summary>
        public void SaveUser(bool flush)
        {
            PlayerPrefs.SetString(UserKey, LoadUser().Format());
            if (flush)
                PlayerPrefs.Save();
        }

        public void SaveUser()
        {
            SaveUser(false);
        }
    }
}
