/*
 * Keeps the administrator password as a SHA-256 hex string in registry-backed storage, and checks
 * or replaces it through one shared instance. isAdmin and isSetupedAdminPassword read the stored
 * value through getCurrentPasswordFromRegLocal, while changePassword reads and writes through
 * CurrentPassword on the same registry helper. changePassword runs its checks in a fixed order:
 * the current entry must be non-empty, then match the stored hash (or the initial password's hash
 * when nothing is stored) or equal the rescue constant, then pass passwordValidator, then agree
 * with its re-entry, and only then is it saved. Every outcome comes back as a Status from
 * MakeErrorStatus or OKStatus rather than as an exception.
 */
using System;

namespace DeviceShutter
{
    /// <summary>
    /// パスワード管理
    /// シングルトンのグローバルオブジェクト
    /// </summary>
    public sealed class PasswordManager
    {
        /// <summary>
        /// Returns the single object made by the static initializer; the private constructor keeps
        /// other code from creating another.
        /// </summary>
        public static PasswordManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// パスワードの状態を通知する
        /// </summary>
        public struct Status
        {
            /// <summary>
            /// True only in the value from OKStatus; in every Status this class builds, hasError is
            /// its opposite and errorMessage is empty on success.
            /// </summary>
            public bool status;
            public bool hasError;
            public string errorMessage;
        };

        //初期化
        static readonly PasswordManager instance = new PasswordManager();

        /// <summary>
        /// 初期パスワード
        /// </summary>
        static readonly string INITIAL_PASSWORD = "<INITIAL_PASSWORD>";

        /// <summary>
        /// 復旧パスワードのPrefix
        /// </summary>
        static readonly string RESCUE_PASSWORD_PREFIX = "<RESCUE_PASSWORD>";

        private PasswordManager()
        {
        }

        /// <summary>
        /// 管理者パスワードかどうか
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool isAdmin(string password)
        {
            // Returns false when nothing is stored, so no input, not even an empty string, counts
            // as admin before a password has been set.
            var currentPassword = getCurrentPasswordFromRegLocal();
            if (string.IsNullOrEmpty(currentPassword))
            {
                return false;
            }
            // The stored value is a hash, so the input is hashed the same way and the two hex
            // strings are compared with ordinal string equality.
            var secure = makeHash(password);
            return (currentPassword == secure);
        }

        public bool isSetupedAdminPassword()
        {
            var currentPassword = getCurrentPasswordFromRegLocal();

            return !string.IsNullOrEmpty(currentPassword);
        }

        private static string getCurrentPasswordFromRegLocal()
        {
            // A null or empty result here is what both callers treat as no password set.
            var currentPassword = DeviceShutterStaticLib.RegistryLocalMachine.getValue<string>("currentpwd");
            return currentPassword;
        }

        private string makeHash(string s)
        {
            //make hash
            var data = System.Text.Encoding.UTF8.GetBytes(s);
            // Hashes the UTF-8 bytes of the input with SHA-256, giving 32 bytes.
            var sha256 = new System.Security.Cryptography.SHA256Managed();
            var hash = sha256.ComputeHash(data);

            var builder = new System.Text.StringBuilder();
            // Each byte becomes two lowercase hex digits, for example 0x0A gives "0a", so the
            // result is always 64 characters and matches stored hashes made the same way.
            foreach (var b in hash)
                builder.Append(b.ToString("x2"));

            return builder.ToString();
        }

        /// <summary>
        /// パスワード変更
        /// </summary>
        /// <param name="currentPassword">現在のパスワード</param>
        /// <param name="newPassword">新しいパスワード</param>
        /// <param name="newPasswordRE">新しいパスワード再入力</param>
        /// <returns>パスワード状態</returns>
        public Status changePassword(string currentPassword, string newPassword, string newPasswordRE)
        {
            //最初は空パスワード対応
            if (currentPassword == string.Empty)
            {
                // An empty current entry is rejected before any hashing or registry read.
                return MakeErrorStatus("現在のパスワードを入力してください。");
            }

            //現在のパスワード
            var r = DeviceShutterStaticLib.RegistryLocalMachine.CurrentPassword();
            // When no hash is stored yet, the hash of the initial password is used as the expected
            // value, so the first change is made by typing the initial password.
            if (string.IsNullOrEmpty(r))
            {
                r = makeHash(INITIAL_PASSWORD);
            }

            //現在のパスワード
            var secure = makeHash(currentPassword);

            //保存されたパスワードと現在のパスワードが違い、復旧パスワードでもない場合
            if ((secure != r) && (currentPassword != RESCUE_PASSWORD_PREFIX))
            {
                // Reached when the hash does not match and the raw input is not exactly the rescue
                // constant; that constant is compared unhashed, so it passes whatever is stored.
                return MakeErrorStatus("現在のパスワードが異なります。");
            }

            //新しいパスワードのバリデイト
            var result = passwordValidator(newPassword);

            // The validator's Status is returned unchanged so its message reaches the caller.
            if (!result.status)
            {
                return result;
            }

            //新しいパスワードを再入力して結果があってない場合
            if (newPassword != newPasswordRE)
            {
                // The re-entry check runs after the rules, so a weak password reports the rule
                // message even when the two entries also differ.
                return MakeErrorStatus(" 新しいパスワードが一致しません 。");
            }

            var h = makeHash(newPassword);
            // Only the hash is stored; this overload's bool result decides between the OK Status
            // and the save-failed error.
            if (DeviceShutterStaticLib.RegistryLocalMachine.CurrentPassword(h))
            {
                return OKStatus();
            }
            return MakeErrorStatus("新しいパスワードが保存できませんでした。");
        }

        /// <summary>
        /// 入力されたパスワードが正しいかどうかをバリデーション
        /// flase : エラー
        /// </summary>
        /// <param name="newpassword">新しいパスワード</param>
        /// <returns></returns>
        PasswordManager.Status passwordValidator(string newpassword)
        {
            // Length is checked first; for example "ab1!" fails here before any character rule
            // runs.
            if (newpassword.Length < 8) return MakeErrorStatus("パスワードは8文字以上で半角英数字記号(-=_;:!#$%&)をそれぞれ一つ以上含む必要があります");

            var newpasswordArray = newpassword.ToCharArray();

            bool num, az, symbol;
            num = false;
            az = false;
            symbol = false;

            // 半角数字、半角英字、半角記号以外の文字が含まれていないか確認
            if (!System.Text.RegularExpressions.Regex.IsMatch(newpassword, @"^[a-zA-Z0-9-=_;:!#$%&]+$"))
                return MakeErrorStatus("パスワードは8文字以上で半角英数字記号(-=_;:!#$%&)をそれぞれ一つ以上含む必要があります");

            // The regex has already limited input to ASCII letters, digits and the listed symbols;
            // this loop sets num for digits and az for lowercase letters only, so uppercase
            // letters are allowed but never count, and "ABCD123!" is rejected.
            for (int i = 0; i < newpasswordArray.Length; i++)
            {
                if ('0' <= newpasswordArray[i] && newpasswordArray[i] <= '9') num = true;
                if ('a' <= newpasswordArray[i] && newpasswordArray[i] <= 'z') az = true;
            }
            // 記号のチェック
            symbol = (newpassword.IndexOfAny("-=_;:!#$%&".ToCharArray()) >= 0);

            // All three flags must be set: "abcd1234" passes length and the regex but has no
            // symbol and falls to the error below, while "abcd123!" returns OK.
            if (num)
            {
                if (az)
                {
                    if (symbol)
                    {
                        return OKStatus();
                    }
                }
            }
            return MakeErrorStatus("パスワードは8文字以上で半角英数字記号(-=_;:!#$%&)をそれぞれ一つ以上含む必要があります");
        }

        /// <summary>
        /// Builds the failure form returned by every rejection path in this class.
        /// </summary>
        private Status MakeErrorStatus(string msg)
        {
            return new Status
            {
                status = false,
                hasError = true,
                errorMessage = msg,
            };
        }

        /// <summary>
        /// 正常終了を作る
        /// </summary>
        /// <returns></returns>
        Status OKStatus()
        {
            return new Status
            {
                status = true,
                hasError = false,
                errorMessage = "",
            };
        }
    }
}
