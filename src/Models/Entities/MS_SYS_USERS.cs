/*
 * Holds one system user record as plain auto-properties with no logic; apart from the non-nullable
 * USR_BIRTH_DATE every field is nullable.
 */
using System;

namespace PelneFen.Models.Entities
{
    public class MS_SYS_USERS
    {
        public int? USR_SYS_ID { get; set; }
        public string USR_F_NAME { get; set; }
        public string USR_L_NAME { get; set; }
        public string USR_M_NAME { get; set; }
        /// <summary>
        /// USR_FULL_NAME is stored separately; nothing here builds it from first, middle and last
        /// name.
        /// </summary>
        public string USR_FULL_NAME { get; set; }
        public string USR_GENDER { get; set; }
        public DateTime USR_BIRTH_DATE { get; set; }
        public string USR_PROFILE_IMG { get; set; }
        public string USR_EMAIL { get; set; }
        /// <summary>
        /// Passwords, salt and recovery token are ordinary properties, so any code that copies or
        /// serializes a user object carries them along.
        /// </summary>
        public string USR_PASSWD1 { get; set; }
        public string USR_PASSWD2 { get; set; }
        public string USR_SALT { get; set; }
        public string USR_PHONE_NUMBER1 { get; set; }
        public string USR_PHONE_NUMBER2 { get; set; }
        public string USR_CRTE_BY { get; set; }
        public DateTime? USR_CRTE_DATE { get; set; }
        public string USR_MOD_BY { get; set; }
        public DateTime? USR_MOD_DATE { get; set; }
        public string USR_STATUS { get; set; }
        public string USR_RECOV_TOKEN { get; set; }
        public string USR_LGIN_STATUS { get; set; }
        public string USR_NXT_KIN { get; set; }
        public string USR_MAR_STATUS { get; set; }
        public string USR_RESID_ADD { get; set; }
        public string USR_ID_TYPE { get; set; }
        public string USR_ID_NO { get; set; }
    }
}
