/*
 * Persists profile-style string, integer and date values on the device and exposes each as a
 * static property. Most properties read from the cross-platform settings store through
 * CrossSettings.Current, return a fixed default when the key is absent, and write by adding or
 * overwriting the key. Password is the exception and goes through Xamarin.Essentials SecureStorage
 * instead. ClearEverything wipes both stores, while RemoveUserName drops only the user name and
 * user id, and the user id key is the one IsUserSet tests.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System;
using Xamarin.Essentials;

namespace PelneFen.Helpers
{
    /// <summary>
    /// This is the Settings static class that can be used in your Core solution or in any
    /// of your client applications. All settings are laid out the same exact way with getters
    /// and setters.
    /// </summary>
    public static class Settings
    {
        #region Setting Constants
        /// <summary>
        /// Resolved on every access rather than cached, so each getter and setter goes to whatever
        /// CrossSettings.Current is at that moment.
        /// </summary>
        private static ISettings AppSettings => CrossSettings.Current;

        /// <summary>
        /// These strings are the storage keys themselves; changing one makes values already saved
        /// under the old key unreachable, and each key must stay unique or two properties would
        /// share one stored value.
        /// </summary>
        private const string FullNameKey = "fullname_key";

        private const string FirstNameKey = "firstname_key";

        private const string LastNameKey = "lastname_key";

        private const string GenderKey = "gender_key";

        private const string ProfileImageKey = "profileimage_key";

        private const string CNumberKey = "cnumber_key";

        private const string EmailKey = "email_key";

        private const string DOBKey = "dob_key";

        private const string PAddressKey = "paddress_key";

        private const string UserIdKey = "userid_key";

        private const string OccupationKey = "occupation_key";

        private const string NextOfKinKey = "nextofkin_key";

        private const string MaritalStatusKey = "maritalstatus_key";

        private const string IdTypeKey = "idtype_key";

        private const string IdNoKey = "idno_key";

        private const string IdKey = "id_key";

        private const string UserNameKey = "username_key";

        private const string AccessTokenKey = "accesstoken_key";

        private const string UserChannelKey = "userchannel_key";

        private const string UserBranchKey = "userbranch_key";

        private const string AgencyCodeKey = "agencycode_key";

        private const string PasswordKey = "password_key";

        private const string PointsKey = "points_key";

        private const string PointsTextKey = "pointstext_key";

        /// <summary>
        /// Defaults are returned when a key has never been written, so string properties read as an
        /// empty string rather than null on a fresh install or after ClearEverything.
        /// </summary>
        private static readonly string FullNameDefault = string.Empty;

        private static readonly string FirstNameDefault = string.Empty;

        private static readonly string LastNameDefault = string.Empty;

        private static readonly string GenderDefault = string.Empty;

        private static readonly string ProfileImageDefault = string.Empty;

        private static readonly string CNumberDefault = string.Empty;

        private static readonly string EmailDefault = string.Empty;

        /// <summary>
        /// Evaluated once when the class is first initialised, so an unset DOB reads as that moment
        /// rather than the time of each read, and stays the same for the rest of the process.
        /// </summary>
        private static readonly DateTime DOBDefault = DateTime.Now;

        private static readonly string PAddressDefault = string.Empty;

        /// <summary>
        /// Because this default is 0, the UserId getter returns 0 rather than null when no id is
        /// stored.
        /// </summary>
        private static readonly int UserIdDefault = 0;

        private static readonly string OccupationDefault = string.Empty;

        private static readonly string NextOfKinDefault = string.Empty;

        private static readonly string MaritalStatusDefault = string.Empty;

        private static readonly string IdTypeDefault = string.Empty;

        private static readonly string IdNoDefault = string.Empty;

        private static readonly string IdDefault = string.Empty;

        private static readonly string UserNameDefault = string.Empty;

        private static readonly string AccessTokenDefault = string.Empty;

        private static readonly string UserChannelDefault = string.Empty;

        private static readonly string UserBranchDefault = string.Empty;

        private static readonly string AgencyCodeDefault = string.Empty;

        private static readonly string PasswordKeyDefault = string.Empty;

        private static readonly string PointsKeyDefault = string.Empty;

        private static readonly string PointsTextKeyDefault = string.Empty;

        #endregion

        /// <summary>
        /// Check to see whether a user has been already set
        /// </summary>
        private static bool IsUserSet
        {
            get
            {
                // Tests key presence rather than the value, so a stored id of 0 counts as set
                // while a removed key does not.
                return AppSettings.Contains(UserIdKey);
            }
        }

        /// <summary>
        /// Like most properties here, the getter returns the stored value or its default, and the
        /// setter adds the key or overwrites the existing value.
        /// </summary>
        public static string FullName
        {
            get => AppSettings.GetValueOrDefault(FullNameKey, FullNameDefault);

            set => AppSettings.AddOrUpdateValue(FullNameKey, value);
        }

        public static string FirstName
        {
            get => AppSettings.GetValueOrDefault(FirstNameKey, FirstNameDefault);

            set => AppSettings.AddOrUpdateValue(FirstNameKey, value);
        }

        public static string LastName
        {
            get => AppSettings.GetValueOrDefault(LastNameKey, LastNameDefault);

            set => AppSettings.AddOrUpdateValue(LastNameKey, value);
        }

        public static string Gender
        {
            get => AppSettings.GetValueOrDefault(GenderKey, GenderDefault);

            set => AppSettings.AddOrUpdateValue(GenderKey, value);
        }

        public static string ProfileImage
        {
            get => AppSettings.GetValueOrDefault(ProfileImageKey, ProfileImageDefault);

            set => AppSettings.AddOrUpdateValue(ProfileImageKey, value);
        }

        /// <summary>
        /// Nullable only on the write side: assigning null deletes the key, but the getter converts
        /// an int result, so an absent id reads 0 and the getter never yields null.
        /// </summary>
        public static int? UserId
        {
            get => AppSettings.GetValueOrDefault(UserIdKey, UserIdDefault);

            set
            {
                // Removing the key instead of storing a sentinel keeps IsUserSet false after the
                // id is cleared.
                if (value.HasValue) AppSettings.AddOrUpdateValue(UserIdKey, value.Value);
                else AppSettings.Remove(UserIdKey);
            }
        }

        public static string PAddress
        {
            get => AppSettings.GetValueOrDefault(PAddressKey, PAddressDefault);

            set => AppSettings.AddOrUpdateValue(PAddressKey, value);
        }

        public static DateTime DOB
        {
            get => AppSettings.GetValueOrDefault(DOBKey, DOBDefault);

            set => AppSettings.AddOrUpdateValue(DOBKey, value);
        }

        public static string Occupation
        {
            get => AppSettings.GetValueOrDefault(OccupationKey, OccupationDefault);

            set => AppSettings.AddOrUpdateValue(OccupationKey, value);
        }

        public static string Email
        {
            get => AppSettings.GetValueOrDefault(EmailKey, EmailDefault);

            set => AppSettings.AddOrUpdateValue(EmailKey, value);
        }

        public static string CNumber
        {
            get => AppSettings.GetValueOrDefault(CNumberKey, CNumberDefault);

            set => AppSettings.AddOrUpdateValue(CNumberKey, value);
        }

        public static string NextOfKin
        {
            get => AppSettings.GetValueOrDefault(NextOfKinKey, NextOfKinDefault);

            set => AppSettings.AddOrUpdateValue(NextOfKinKey, value);
        }

        public static string MaritalStatus
        {
            get => AppSettings.GetValueOrDefault(MaritalStatusKey, MaritalStatusDefault);

            set => AppSettings.AddOrUpdateValue(MaritalStatusKey, value);
        }

        public static string IdType
        {
            get => AppSettings.GetValueOrDefault(IdTypeKey, IdTypeDefault);

            set => AppSettings.AddOrUpdateValue(IdTypeKey, value);
        }

        public static string IdNo
        {
            get => AppSettings.GetValueOrDefault(IdNoKey, IdNoDefault);

            set => AppSettings.AddOrUpdateValue(IdNoKey, value);
        }

        public static string Id
        {
            get => AppSettings.GetValueOrDefault(IdKey, IdDefault);

            set => AppSettings.AddOrUpdateValue(IdKey, value);
        }

        public static string UserName
        {
            get => AppSettings.GetValueOrDefault(UserNameKey, UserNameDefault);

            set => AppSettings.AddOrUpdateValue(UserNameKey, value);
        }

        public static string AccessToken
        {
            get => AppSettings.GetValueOrDefault(AccessTokenKey, AccessTokenDefault);

            set => AppSettings.AddOrUpdateValue(AccessTokenKey, value);
        }

        public static string UserChannel
        {
            get => AppSettings.GetValueOrDefault(UserChannelKey, UserChannelDefault);

            set => AppSettings.AddOrUpdateValue(UserChannelKey, value);
        }

        public static string UserBranch
        {
            get => AppSettings.GetValueOrDefault(UserBranchKey, UserBranchDefault);

            set => AppSettings.AddOrUpdateValue(UserBranchKey, value);
        }

        public static string AgencyCode
        {
            get => AppSettings.GetValueOrDefault(AgencyCodeKey, AgencyCodeDefault);

            set => AppSettings.AddOrUpdateValue(AgencyCodeKey, value);
        }

        /// <summary>
        /// Kept in the device's secure storage, not in the plain app preferences of the other
        /// settings.
        /// </summary>
        public static string Password
        {
            // Blocks the calling thread on the async read through Result; SecureStorage returns
            // null for a missing key, which the ?? turns into an empty string.
            get => SecureStorage.GetAsync(PasswordKey).Result ?? PasswordKeyDefault;

            // The task from SetAsync is not awaited, so the setter returns before the value has
            // necessarily been written.
            set => SecureStorage.SetAsync(PasswordKey, value);
        }

        /// <summary>
        /// Points is held as a string, not a number, so any arithmetic on it needs parsing by the
        /// caller.
        /// </summary>
        public static string Points
        {
            get => AppSettings.GetValueOrDefault(PointsKey, PointsKeyDefault);

            set => AppSettings.AddOrUpdateValue(PointsKey, value);
        }
        public static string PointsText
        {
            get => AppSettings.GetValueOrDefault(PointsTextKey, PointsTextKeyDefault);

            set => AppSettings.AddOrUpdateValue(PointsTextKey, value);
        }

        /// <summary>
        /// Resets the settings.
        /// </summary>
        public static void ClearEverything()
        {
            // Clears the preference store, which removes every key above except the password.
            AppSettings.Clear();
            // The password lives only in secure storage, so it needs this separate call; RemoveAll
            // clears every entry the app holds there, not just PasswordKey.
            SecureStorage.RemoveAll();
        }

        /// <summary>
        /// Removes the user setting.
        /// </summary>
        public static void RemoveUserName()
        {
            // Only these two keys go: IsUserSet turns false and UserId reads 0, while FullName,
            // AccessToken and the other values stay stored until ClearEverything.
            AppSettings.Remove(UserNameKey);
            AppSettings.Remove(UserIdKey);
        }
    }
}
