namespace PelneFen.Models.PostModels
{
    /// <summary>
    /// Where a customer who asks for help is, and which service they ask for.
    /// </summary>
    public class LocationData
    {
        public int? uuid { get; set; }
        public string name { get; set; }
        public string phone { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        public string service { get; set; }
    }
}
