/*
 * Supplies the Android side of IDispositivo through the Xamarin.Forms dependency service: a device
 * identifier, the installed package's version name and the personal data folder. On Android 10 and
 * later the identifier comes from ANDROID_ID. On older releases it comes from the IMEI or device
 * ID when READ_PHONE_STATE allows, falling back to ANDROID_ID, and is then passed to
 * EnsureNumericId with a length of 15. Each getter catches its own exceptions and returns a
 * fallback value instead of throwing.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Provider;
using ObveVik.Droid;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

[assembly: Xamarin.Forms.Dependency(typeof(InfoDispositivo))]
namespace ObveVik.Droid
{
    public partial class InfoDispositivo : IDispositivo
    {
        public string IdDispositivo
        {
            get
            {
                try
                {
                    var context = Application.Context;
                    string raw = string.Empty;

                    // Android 10+ (Q/29) restricciones estrictas: ANDROID_ID es la opción primaria más segura.
                    if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Q)
                    {
                        raw = Settings.Secure.GetString(context.ContentResolver, Settings.Secure.AndroidId);
                    }
                    else
                    {
                        // Comprobar permisos en pre-Q antes de llamar a Telephony APIs
                        bool hasPhonePermission = true;
                        // Before Android 6.0 permissions are granted at install time, so the flag
                        // stays true without a runtime check.
                        if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
                        {
                            hasPhonePermission = context.CheckSelfPermission(Android.Manifest.Permission.ReadPhoneState) == Android.Content.PM.Permission.Granted;
                        }

                        if (hasPhonePermission)
                        {
                            try
                            {
                                var tm = (Android.Telephony.TelephonyManager)context.GetSystemService(Context.TelephonyService);
                                // Android 8.0 and later read the IMEI of slot 0; earlier releases
                                // use the older DeviceId property.
                                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.O)
                                {
                                    raw = tm.GetImei(0);
                                }
                                else
                                {
                                    raw = tm.DeviceId;
                                }
                            }
                            catch (Java.Lang.SecurityException)
                            {
                                // A refused or failing telephony call falls back to ANDROID_ID,
                                // the same source used when the permission is missing.
                                raw = Settings.Secure.GetString(context.ContentResolver, Settings.Secure.AndroidId);
                            }
                            catch (Java.Lang.Exception)
                            {
                                raw = Settings.Secure.GetString(context.ContentResolver, Settings.Secure.AndroidId);
                            }
                        }
                        else
                        {
                            raw = Settings.Secure.GetString(context.ContentResolver, Settings.Secure.AndroidId);
                        }

                        // Telephony calls can return null or empty, so ANDROID_ID is tried as the
                        // last source.
                        if (string.IsNullOrEmpty(raw))
                        {
                            raw = Settings.Secure.GetString(context.ContentResolver, Settings.Secure.AndroidId);
                        }
                    }

                    // A null ANDROID_ID becomes an empty string before being normalised to 15
                    // digits.
                    return EnsureNumericId(raw ?? string.Empty, 15);
                }
                catch (System.Exception)
                {
                    // Any failure escaping the logic above yields an identifier built from a new
                    // GUID, so in that case the value differs on every read.
                    return EnsureNumericId(System.Guid.NewGuid().ToString(), 15);
                }
            }
        }

        public string VersionName
        {
            get
            {
                try
                {
                    var context = Application.Context;
                    var pm = context.PackageManager;
                    var pkg = pm.GetPackageInfo(context.PackageName, 0);
                    // Null package info, a null version name or any lookup failure gives an empty
                    // string rather than null.
                    return pkg?.VersionName ?? string.Empty;
                }
                catch (System.Exception)
                {
                    return string.Empty;
                }
            }
        }

        public string RutaDatos => System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

        /// <summary>
        /// Derives a decimal string of exactly length digits from input. SHA-256 gives 32 bytes,
        /// and a trailing zero byte makes the little-endian BigInteger non-negative. Its decimal
        /// form, up to 78 digits, is cut to its last length digits or left-padded with zeros. For
        /// length 15, a 78-digit value keeps only its final 15 digits, and the same input always
        /// maps to the same result.
        /// </summary>
        private string GenerateNumericFromHash(string input, int length)
        {
            try
            {
                using (var sha = SHA256.Create())
                {
                    var bytes = sha.ComputeHash(Encoding.UTF8.GetBytes(input));
                    // Use a positive BigInteger by appending a zero byte to avoid sign/negative values
                    var keep = bytes.Concat(new byte[] { 0 }).ToArray();
                    var bigint = new System.Numerics.BigInteger(keep); // little-endian, non-negative
                    var s = bigint.ToString();
                    if (s.StartsWith("-")) s = s.Substring(1);
                    if (s.Length < length) return s.PadLeft(length, '0');
                    return s.Substring(s.Length - length);
                }
            }
            catch
            {
                // Fallback: extract digits from a GUID and pad/truncate
                var guid = System.Guid.NewGuid().ToString("N");
                // If hashing fails the result is random: the digits of a new 32-character GUID are
                // kept in order, padded on the right with zeros and cut to length.
                var digits = new string(guid.Where(char.IsDigit).ToArray());
                if (digits.Length < length) return digits.PadRight(length, '0').Substring(0, length);
                return digits.Substring(0, length);
            }
        }
    }
}
