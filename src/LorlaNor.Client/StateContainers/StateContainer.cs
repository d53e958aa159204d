/*
 * Shares a string and a task-status list between components. Only setting Property raises
 * OnChange, and Property reads as empty while unset.
 */
using LorlaNor.Shared.Entities.Examples;

namespace LorlaNor.Client.StateContainers
{
    public class StateContainer
    {
        public event Action OnChange;

        private void NotifyStateChanged() => OnChange?.Invoke();

        private string _savedString;

        /// <summary>
        /// Assigning this public field notifies nobody.
        /// </summary>
        public List<EX_TaskStatus> TaskStatuses;

        public string Property
        {
            get
            {
                return _savedString ?? string.Empty;
            }
            set
            {
                _savedString = value;
                NotifyStateChanged();
            }
        }
    }
}
