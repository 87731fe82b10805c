namespace PelneFen.Views
{
    /// <summary>
    /// Roadside assistance: the emergency page, sending the location as a roadside request.
    /// </summary>
    public class RoadSidePage : EmergencyServicesPage
    {
        public RoadSidePage() : base("ROADSIDE", "Roadside Assistance")
        {
        }
    }
}
