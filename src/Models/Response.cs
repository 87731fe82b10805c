/*
 * Generic list reply with a state flag, a message, and an observable collection of T items.
 */
using System.Collections.ObjectModel;
namespace PelneFen.Models
{
    public class Response<T>
    {
        public bool state { get; set; }
        public string message { get; set; }
        public ObservableCollection<T> data { get; set; }
    }
}
