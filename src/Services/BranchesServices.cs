/*
 * Supplies a fixed, hard-coded directory of 22 branches, each with region, name, location, postal
 * address, phone, fax and a directions link; nothing is fetched or cached. GetBranches builds the
 * whole list again on every call, so each caller gets its own list and can sort, filter or change
 * it without affecting other callers. Entries are grouped by region: the 13 Greater Accra branches
 * come first, then Central, Ashanti, Brong Ahafo, Northern, Eastern, Volta and Western. Changing
 * any branch detail means editing the initializer below and rebuilding.
 */
using System;
using System.Collections.Generic;
using PelneFen.Models;

namespace PelneFen.Services
{
    /// <summary>
    /// Holds no state, so any number of instances behave the same and can be created freely.
    /// </summary>
    public class BranchesServices
    {
        /// <summary>
        /// The returned order is exactly the order written below, since nothing here sorts. Entries
        /// of one region sit next to each other, so a caller can group them in a single pass
        /// without sorting first.
        /// </summary>
        public List<Branches> GetBranches()
        {
        
                // Values are stored as written, and several Location, Tel and Fax strings keep a
                // trailing space, so trim them before comparing or matching. Where a detail is
                // unknown, Address, Tel or Fax hold the text "N/A", while Directions is
                // string.Empty rather than null. Display code therefore has to handle both forms.
                // For example, Tema has an empty Directions but a real Fax, while Madina has "N/A"
                // for Address and Fax but does have a Directions link.
                return new List<Branches>()
                {
                    new Branches() {Region = "Greater Accra", BranchName = "Head Office",Location="1st Floor, Sample Heights Building ",Address="1 Example Road, Sample City",Tel="+233 0300000001",Fax="+233 0300000002",Directions="https://maps.example/branches/head-office"},
                    new Branches() {Region = "Greater Accra", BranchName = "Kokomlemle",Location="No. 1 Example Street.",Address="P.O.Box 0001, Sample City",Tel="+233 0300000003",Fax="+233 0300000004",Directions="https://maps.example/branches/kokomlemle"},
                    new Branches() {Region = "Greater Accra", BranchName = "Ridge",Location="No. 2 Example Lane",Address="P. O. Box 0001, Sample City",Tel="+233 0300000005",Fax="+233 0300000002",Directions="https://maps.example/branches/ridge"},
                    new Branches() {Region = "Greater Accra", BranchName = "Ring Road Central",Location="3rd Floor, Sample House",Address="P. O. Box 0001, Sample City",Tel="+233 0300000006",Fax="+233 0300000007",Directions="https://maps.example/branches/ring-road-central"},
                    new Branches() {Region = "Greater Accra", BranchName = "Tema",Location="Sample Building ",Address="P. O. Box 0002, Sample Town",Tel="+233 0300000008",Fax="+233 0300000009",Directions=string.Empty},
                    new Branches() {Region = "Greater Accra", BranchName = "Spintex",Location="Sample Plaza, Example Road ",Address="P. O. Box 0001, Sample City",Tel="+233 0300000010",Fax="+233 0300000011",Directions=String.Empty},
                    new Branches() {Region = "Greater Accra", BranchName = "Achimota",Location="Shop No. 1, Sample Mall ",Address="P. O. Box 0001, Sample City",Tel="+233 0300000012 ",Fax="N/A",Directions="https://maps.example/branches/achimota"},
                    new Branches() {Region = "Greater Accra", BranchName = "Madina",Location="Sample Complex, Example Road",Address="N/A",Tel="+233 0300000013",Fax="N/A",Directions="https://maps.example/branches/madina"},
                    new Branches() {Region = "Greater Accra", BranchName = "Dansoman",Location="Off Example Road.",Address="P. O. Box 0001, Sample City",Tel="233 0300000014 ",Fax="+233 0300000004",Directions="https://maps.example/branches/dansoman"},
                    new Branches() {Region = "Greater Accra", BranchName = "Ashaiman",Location="Plot No. 1, Example Market",Address="N/A",Tel="+233 0300000015",Fax="N/A",Directions="https://maps.example/branches/ashaiman"},
                    new Branches() {Region = "Greater Accra", BranchName = "West Hills",Location="Sample Plaza Block B",Address="N/A",Tel="+233 0300000016",Fax="N/A",Directions=string.Empty},
                    new Branches() {Region = "Greater Accra", BranchName = "Osu",Location="Sample Plaza - Example Lane",Address="N/A",Tel="+233 0300000015",Fax="N/A",Directions="https://maps.example/branches/osu"},
                    new Branches() {Region = "Greater Accra", BranchName = "Airport City",Location="Ground Floor,Sample Heights Building",Address="N/A",Tel="N/A",Fax="N/A",Directions="https://maps.example/branches/head-office"},
                    new Branches() {Region = "Central", BranchName = "Kasoa",Location="Example Bus Stop, Sample Place",Address="N/A",Tel="+233 0300000017",Fax="+233 0300000002",Directions=String.Empty},
                    new Branches() {Region = "Ashanti", BranchName = "Kumasi",Location="1st Floor, Sample House",Address="P. O. Box 0003, Sample City",Tel="+233 0300000018",Fax="+233 0300000019 ",Directions=string.Empty},
                    new Branches() {Region = "Ashanti", BranchName = "Danyame",Location="Near Example Roundabout",Address="N/A",Tel="+233 0300000020",Fax="+233 0300000021 ",Directions=String.Empty},
                    new Branches() {Region = "Brong Ahafo", BranchName = "Sunyani",Location="Ground Floor, Example House Building",Address="P. O. Box 0004, Sample Town",Tel="+233 0300000022",Fax="+233 0300000023",Directions=string.Empty},
                    new Branches() {Region = "Northern", BranchName = "Tamale",Location="Near Example Market",Address="P. O. Box 0005, Sample Town",Tel="+233 0300000024",Fax="+233 0300000025 ",Directions=string.Empty},
                    new Branches() {Region = "Eastern", BranchName = "Nkawkaw",Location="Opposite Example Office ",Address="N/A",Tel="+233 0300000026",Fax="N/A",Directions=string.Empty},
                    new Branches() {Region = "Eastern", BranchName = "Koforidua",Location="Former Example Bus Station",Address="P. O. Box 0006, Sample Town",Tel="+233 0300000027",Fax="+233 0300000028",Directions=string.Empty},
                    new Branches() {Region = "Volta", BranchName = "Ho",Location="Opposite Example Lorry Park",Address="P. O. Box 0007, Sample Town",Tel="+233 0300000029",Fax="+233 0300000030",Directions=string.Empty},
                    new Branches() {Region = "Western", BranchName = "Takoradi",Location="Example House, Example Avenue",Address="P. O. Box 0007, Sample Town",Tel="+233 0300000031",Fax="+233 0300000032",Directions=string.Empty}
                };
     
            
        }
    }
}
