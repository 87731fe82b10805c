/*
 * Holds one attachment's display name and its file path.
 */
namespace PelneFen.Views.DashboardPages
{
    public class Uploads
    {
        public string File { get; set; }
        public string FilePath { get; set; }
    }   
}
