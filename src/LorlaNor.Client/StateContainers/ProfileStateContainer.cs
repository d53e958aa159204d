/*
 * Holds the current profile and raises OnChange on each assignment, including null.
 */
using LorlaNor.Shared.Models.Users;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.Net.Http.Json;
using System.Security.Claims;

namespace LorlaNor.Client.StateContainers
{
    public class ProfileStateContainer
    {
        public event Action OnChange;

        private void NotifyStateChanged() => OnChange?.Invoke();

        private UserEditModel _profile;

        public UserEditModel Profile
        {
            get {
                // Until a profile is set, each read builds a new placeholder with a default image
                // and guest name, so edits to it are not kept.
                return _profile ?? new UserEditModel 
                    { 
                        ProfileImageUrl = "/images/user_placeholder.png", 
                        FirstName = "Guest", 
                        LastName = "User" 
                    };
            }
            set
            {
                _profile = value;
                NotifyStateChanged();
            }
        }
    }
}
