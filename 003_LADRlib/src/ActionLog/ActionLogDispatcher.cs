using System;
using LADRlib.ActionLog;
using System.Threading.Tasks;

namespace LADRlib.ActionLog
{
    /// <summary>
    /// Static methods for dispatching notifications of new items being added to the action log, and updating it
    /// </summary>
    public static class ActionLogDispatcher
    {
        /// <summary>
        /// Event which fires whenever a new message is to be displayed,
        /// or the action log has been updated. 
        /// Use this to show the log in a form and to update, and to show pretty pop up dialouges
        /// </summary>
        public static event EventHandler UpdatedActionLog;

        /// <summary>
        /// Event which fires whenever there is a new action log item 
        /// Use this to show the log in a form and to update, and to show pretty pop up dialouges
        /// </summary>
        public static event NewActionLogItemEventHandler NewActionLogItem;

        /// <summary>
        /// public function which fires the UpdatedActionLog event
        /// </summary>
        public static void NotifyUpdate()
        {
            // Raises with a null sender because the dispatcher is static.
            OnUpdatedActionLog(EventArgs.Empty);
        }

        /// <summary>        
        /// public function which fires the NewActionLogItem event
        /// </summary>
        /// <param name="NewItem">the new action log item</param>
        /// <param name="ShowDialogues">Whether to show dialogs</param>
        /// <param name="UpdateList">Whether to update the list on the GUI</param>
        public static void NotifyNewItem(ActionLogItem NewItem, bool ShowDialogues, bool UpdateList)
        {
            // if I don't want to see dialogues
            if (!ShowDialogues & UpdateList)
            {
                // I might still want to see the list updated, so call update
                NotifyUpdate();
            }
            else if (ShowDialogues)
            {
                // I want to see both, so pass onto OnNewMessage
                OnNewActionLogItem(new NewActionLogItemEventHandlerEventArgs(NewItem, ShowDialogues, UpdateList));
            }
        }

        /// <summary>
        /// Fires when a new message is available for display in the action log.  Threaded to return quickly, but only subscribes if there is an event handler
        /// </summary>
        /// <param name="e"></param>
        private static void OnUpdatedActionLog(EventArgs e)
        {
            // The null check and the invocation inside the task read the event separately, so the
            // handler must not be unsubscribed down to null in between.
            if (UpdatedActionLog != null)
            {
                //note this is threaded on purpose to ensure that the classes 
                //raising the event return immediately and do not wait for
                //client code to finish receiving the event.
                Task.Run(() => UpdatedActionLog(null, e));
            }
        }

        /// <summary>
        /// Fires when a new log action item is available for display in the log.  Threaded to return quickly, but only subscribes if there is an event handler
        /// AND either show dialogue or update box are set
        /// </summary>
        /// <param name="e"></param>
        private static void OnNewActionLogItem(NewActionLogItemEventHandlerEventArgs e)
        {
            // When ShowDialogues is true this is the only event raised, so UpdatedActionLog does
            // not fire and subscribers must refresh the list themselves.
            if (NewActionLogItem != null)
            {
                // do not fire at all if not dialogue or update true
                if (!e.ShowDialogueBoxes & !e.UpdateGUIList) return;

                //note this is threaded on purpose to ensure that the classes 
                //raising the event return immediately and do not wait for
                //client code to finish receiving the event.
                Task.Run(() => NewActionLogItem(e));
            }
        }
    }
}
