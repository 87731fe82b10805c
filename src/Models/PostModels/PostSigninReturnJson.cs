/*
 * Generic sign-in result pairing a bool state with a user of type T.
 */
using PelneFen.Models.Entities;
namespace PelneFen.Models.PostModels
{
    public class PostSigninReturnJson<T>
    {
        public bool state { get; set; }

        public T user { get; set; }
    }
}
