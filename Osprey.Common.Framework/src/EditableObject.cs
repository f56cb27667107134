using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using Caliburn.Micro;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Interfaces.Framework;
using Telerik.Windows.Controls;

namespace Osprey.Common.Framework
{
    /// <summary>
    /// An <see cref="IEditableObject"/> implementation that handles change notification and transactional support.
    /// </summary>
    /// <typeparam name="TObject">The type of object to wrap.</typeparam>
    public partial class EditableObject<TObject> : Conductor<TObject>, IEditableObject
        where TObject : DataContractBase, new()
    {
        private const BindingFlags GetFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField | BindingFlags.GetProperty;
        private const BindingFlags SetFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetField | BindingFlags.SetProperty;
        /// <summary>
        /// Maps property name to its value at the time of the first change within the current
        /// transaction.
        /// </summary>
        readonly IDictionary<string, object> modifiedProperties = new Dictionary<string, object>();
        private object parent;
        private bool isActive;
        private bool isInitialized;
        TObject workingCopy;
        TObject backupCopy;
        bool isDirty;
        bool inTransaction;

        private EditableObject() { }

        /// <summary>
        /// These events hide the Conductor ones and are set to empty handlers, so raising them
        /// never needs a null check.
        /// </summary>
        public new event EventHandler<ActivationEventArgs> Activated = (a, e) => { };
        public new event EventHandler<DeactivationEventArgs> AttemptingDeactivation = (a, e) => { };
        public new event EventHandler<DeactivationEventArgs> Deactivated = (a, e) => { };

        /// <summary>
        /// Indicates whether or not this instance is active.
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
            private set
            {
                if (isActive != value)
                {
                    isActive = value;
                    NotifyOfPropertyChange(() => IsActive);
                }
            }
        }

        /// <summary>
        /// The parent instance.
        /// </summary>
        public virtual object Parent
        {
            get { return parent; }
            set
            {
                parent = value;
                NotifyOfPropertyChange(() => Parent);
            }
        }

        /// <summary>
        /// Indicates whether or not this instance is initialized.
        /// </summary>
        public bool IsInitialized
        {
            get { return isInitialized; }
            private set
            {
                isInitialized = value;
                NotifyOfPropertyChange(() => IsInitialized);
            }
        }

        /// <summary>
        /// The collection of modified properties and their original values.
        /// </summary>
        public IDictionary<string, object> ModifiedProperties
        {
            get { return modifiedProperties; }
        }

        /// <summary>
        /// Indicates whether or not changes were made during the transaction.
        /// </summary>
        public bool IsDirty
        {
            // Computed from the tracked changes; the isDirty field only decides when a change
            // notification is raised.
            get { return modifiedProperties.Count > 0; }
            private set
            {
                // Outside a transaction no notification is raised, so the calls made right after
                // inTransaction becomes false stay silent.
                if (inTransaction && isDirty != value)
                {
                    isDirty = value;
                    NotifyOfPropertyChange(() => IsDirty);
                }
            }
        }

        /// <summary>
        /// Wraps the given instance and tracks its property changes.
        /// </summary>
        /// <param name="instance">The object to wrap.</param>
        public EditableObject(TObject instance)
        {
            workingCopy = instance;
            // Changes are only recorded while a transaction is open; the handler stays attached
            // for the whole life of the wrapper.
            workingCopy.PropertyChanged += WorkingCopyPropertyChanged;
        }

        /// <summary>
        /// Enlists the instance in a transaction (changes tracked until either <see cref="CancelEdit"/> or <see cref="EndEdit"/> is called).
        /// </summary>
        public void BeginEdit()
        {
            // Nested BeginEdit calls are ignored, so the backup stays the one taken at the first
            // call.
            if (!inTransaction)
            {
                // The flag is set first so that the IsDirty reset below raises a notification.
                inTransaction = true;
                IsDirty = false;

                ResetModifiedPropertyTracking();
                backupCopy = CreateBackupObject();
                // The backup is filled from the working copy; it is built with notifications off
                // so the copy raises no events.
                ShallowCopy(ref workingCopy, ref backupCopy);
            }
        }

        /// <summary>
        /// Rejects changes to the instance since the transaction started.
        /// </summary>
        public void CancelEdit()
        {
            if (inTransaction)
            {
                try
                {
                    // Restoring into the working copy raises PropertyChanged while inTransaction
                    // is still true; every value now equals the backup, so the tracking is
                    // cleared.
                    ShallowCopy(ref backupCopy, ref workingCopy);
                    // The backup is dropped only after the restore, because the change handler
                    // still reads it during the copy.
                    backupCopy = default(TObject);
                    IsDirty = false;
                    ResetModifiedPropertyTracking();
                }
                finally
                {
                    // Ends the transaction even when the restore throws, so a later BeginEdit
                    // takes a new backup.
                    inTransaction = false;
                }
            }
        }

        /// <summary>
        /// Accepts changes to the instance since the transaction started.
        /// </summary>
        public void EndEdit()
        {
            if (inTransaction)
            {
                try
                {
                    // Accepting keeps the working copy as it is; only the backup and the tracking
                    // are discarded.
                    backupCopy = default(TObject);
                    IsDirty = false;
                    ResetModifiedPropertyTracking();
                }
                finally
                {
                    inTransaction = false;
                }
            }
        }
        
        private static TObject CreateBackupObject()
        {
            return new TObject { IsNotifying = false };
        }

        private void ResetModifiedPropertyTracking()
        {
            modifiedProperties.Clear();
            NotifyOfPropertyChange(() => ModifiedProperties);
        }

        private void WorkingCopyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (inTransaction)
            {
                // Ignores names that are not a public instance property, for example an empty
                // name meaning all properties.
                var propInfo = typeof(TObject).GetProperty(e.PropertyName, GetFlags);
                if (propInfo == null) return;
                var curValue = propInfo.GetValue(workingCopy, GetFlags, null, null, null);
                var origValue = propInfo.GetValue(backupCopy, GetFlags, null, null, null);

                if (modifiedProperties.ContainsKey(e.PropertyName))
                {
                    // A property set back to its starting value is no longer tracked, so editing A
                    // to B and back to A leaves IsDirty false.
                    if (Equals(curValue, origValue))
                    {
                        modifiedProperties.Remove(e.PropertyName);
                        NotifyOfPropertyChange(() => ModifiedProperties);
                    }
                }
                else
                {
                    if (!Equals(curValue, origValue))
                    {
                        // Stores the first differing value; later edits to the same property do
                        // not update this entry.
                        modifiedProperties.Add(e.PropertyName, curValue);
                        NotifyOfPropertyChange(() => ModifiedProperties);
                    }
                }

                IsDirty = modifiedProperties.Count > 0;
            }
        }
        
        /// <summary>
        /// Performs a check for data modifications and asks user if they're sure they want to close it. Child views can override this to handle callback differently.
        /// </summary>
        /// <param name="dialogs"></param>
        protected virtual void DoCloseCheck(IDialogManager dialogs, Action<bool> callback)
        {
            // The callback receives true only when the user picks Yes.
            dialogs.ShowMessageBox("You have unsaved data. Are you sure you want to close this view? All changes will be lost.", "Unsaved Data", MessageBoxOptions.YesNo,
            box =>
            {   
                callback(box.WasSelected(MessageBoxOptions.Yes));
            });
        }
    }
}
