/*
 * Describes one file attached to a claim, linked by claimId, with its name, optional size, two
 * paths and MIME type.
 */
namespace PelneFen.Models
{
    public class ClaimDocs
    {
        public int id { get; set; }
        public string fileName { get; set; }
        public int? fileSize { get; set; }
        public string path { get; set; }
        public string systemPath { get; set; }
        public string mimeType { get; set; }
        public int claimId { get; set; }

    }


}
