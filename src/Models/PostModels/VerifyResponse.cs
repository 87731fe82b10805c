/*
 * Result holding a single bool state, which reads false until set.
 */
using Plugin.Settings.Abstractions;
using PelneFen.Models.Entities;

namespace PelneFen.Models.PostModels
{
    public class VerifyResponse
    {
        public bool state { get; set; }
    }
}
