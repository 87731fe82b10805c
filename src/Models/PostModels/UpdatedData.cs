/*
 * User profile data in upper-case USR_ members: system id, names, gender, birth date, image,
 * email, password, phone numbers, recovery token, login and marital status, identity document,
 * next of kin and residential address.
 */
using System;
namespace PelneFen.Models.PostModels
{
    public class UpdatedData
    {
        public int USR_SYS_ID { get; set; }

        public string USR_FULL_NAME { get; set; }
        public string USR_F_NAME { get; set; }
        public string USR_L_NAME { get; set; }
        public string USR_M_NAME { get; set; }
        public string USR_GENDER { get; set; }
        /// <summary>
        /// The only nullable member, so a missing birth date stays null, while USR_SYS_ID reads 0
        /// when unset.
        /// </summary>
        public DateTime? USR_BIRTH_DATE { get; set; }
        public string USR_PROFILE_IMG { get; set; }
        public string USR_EMAIL { get; set; }

        public string USR_PASSWD1 { get; set; }
        public string USR_PHONE_NUMBER1 { get; set; }
        public string USR_PHONE_NUMBER2 { get; set; }
        public string USR_RECOV_TOKEN { get; set; }
        public string USR_LGIN_STATUS { get; set; }
        public string USR_MAR_STATUS { get; set; }
        public string USR_ID_TYPE { get; set; }
        public string USR_ID_NO { get; set; }
        public string USR_NXT_KIN { get; set; }
        public string USR_RESID_ADD { get; set; }
    }
}
