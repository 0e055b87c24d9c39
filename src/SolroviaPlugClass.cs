using Act.UI;

namespace VelviBex
{
    /// <summary>
    /// The plug-in the host loads: shows the hidden form and mirrors activity types and priorities.
    /// </summary>
    public class SolroviaPlugClass : IPlugin
    {
        private ActSyncForm form;

        public void OnLoad(ActApplication app)
        {
            form = new ActSyncForm(app);
            form.Framework = app.ActFramework;
            form.Show();

            ActivityTypeSync types = new ActivityTypeSync();
            types.Framework = app.ActFramework;
            types.GetActivityTypes(null, null, false);
            ActivityPriorityTracker priorities = new ActivityPriorityTracker();
            priorities.Framework = app.ActFramework;
            priorities.GetAllPriorities();
        }

        public void OnUnloading()
        {
            form.Close();
        }
    }
}
