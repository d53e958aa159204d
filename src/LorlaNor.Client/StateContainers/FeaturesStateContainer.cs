/*
 * Holds a string-to-bool map and raises OnChange on each assignment. While nothing is set, every
 * read returns a new empty dictionary, so entries added to it are lost.
 */
using LorlaNor.Shared.Models.Features;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.Net.Http.Json;
using System.Security.Claims;

namespace LorlaNor.Client.StateContainers
{
    public class FeaturesStateContainer
    {
        public event Action OnChange;

        private void NotifyStateChanged() => OnChange?.Invoke();

        private Dictionary<string, bool> _features;

        public Dictionary<string,bool> Features
        {
            get
            {
                return _features ?? new Dictionary<string, bool>();
            }
            set
            {
                _features = value;
                NotifyStateChanged();
            }
        }
    }
}
