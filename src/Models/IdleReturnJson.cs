/*
 * Generic reply shape that carries only a boolean state flag.
 */
namespace PelneFen.Models
{
    public class IdleReturnJson<T>
    {
        public bool state { get; set; }
    }
}
