/*
 * Pairs a nullable old client id with a non-nullable new client id.
 */
using Xamarin.Forms;

namespace PelneFen.Models.PostModels
{
    public class UserMigrationJson
    {
        public int? oldClientId { get; set; }
        public int newClientId { get; set; }
    }
}
