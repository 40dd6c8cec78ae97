using Microsoft.Maui.Storage;

namespace bravivan.mobile.Helpers
{
    /// <summary>
    /// A text preference kept encrypted as the signed-in user's password is in the local database:
    /// the preference holds the base64 of EncryptionHelper's bytes. An empty text is kept as it is.
    /// </summary>
    public static class PreferenceHelper
    {
        public static string GetEncrypted(string key)
        {
            var value = Preferences.Default.Get(key, string.Empty);
            return string.IsNullOrEmpty(value) ? value : EncryptionHelper.GetPlainText(Convert.FromBase64String(value));
        }

        public static void SetEncrypted(string key, string value)
        {
            Preferences.Default.Set(key, string.IsNullOrEmpty(value) ? value : Convert.ToBase64String(EncryptionHelper.GetEncryptedText(value)));
        }
    }
}
