/*
 * Base for a detail pane that edits one item at a time. An ItemActivationEvent sets SourceItem,
 * builds a working ActiveItem through CreateActiveItem and CopyItem, and resets the mode to
 * Display. Edit switches to Update, Apply copies the working item back to the source, and Cancel
 * returns to Display. Tracked property changes and binding validation errors keep CanApply
 * current. Closing the view or shutting down the application prompts before edits are discarded,
 * and events are received only while the part is active.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Common.Interfaces.Framework;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Services;

namespace Osprey.Light.Client.Framework
{
	public abstract class DetailViewPart<TItem> : Conductor<TItem>, IHaveShutdownTask, IHandle<ItemActivationEvent<TItem>> where TItem : DataContractBase, new()
	{
		[Import]
		public OspreyClientService ClientService;

		/// <summary>
		/// Counts the binding errors reported through BindingValidationError; it never drops below
		/// zero and must be zero for DataIsValid to be true.
		/// </summary>
		private int _bindingValidationErrors;
		private EditModeEnum editMode;
		protected readonly IEventAggregator EventAggregator;
		private IList<DataContractBase> TrackedObjects = new List<DataContractBase>();

		[Import]
		public IOspreyShell Shell { get; set; }

		public IDialogManager Dialogs
		{
			get
			{
				return Shell == null ? null : Shell.Dialogs;
			}
		}

		public TItem SourceItem { get; private set; }

		public void BindingValidationError(ValidationErrorEventArgs e)
		{
			if(e.Action == ValidationErrorEventAction.Added)
			{
				_bindingValidationErrors++;
			}
			else
			{
				if (_bindingValidationErrors > 0) _bindingValidationErrors--;
			}
			if(EditMode == EditModeEnum.Update)
			{
				NotifyOfPropertyChange(() => CanApply);
			}
		}

		[ImportingConstructor]
		protected DetailViewPart(IEventAggregator eventAggregator)
		{
			EventAggregator = eventAggregator;
			ActivationProcessed += DetailViewPart_ActivationProcessed;
		}

		private void DetailViewPart_ActivationProcessed(object sender, ActivationProcessedEventArgs e)
		{
			if(e.Success)
			{
				// Only the newly activated item stays tracked, so changes to a previously shown
				// item no longer refresh CanApply.
				StopTrackingAll();
				StartTracking(ActiveItem);
				EditMode = EditModeEnum.Display;
			}
		}

		protected virtual TItem CreateActiveItem()
		{
			return SourceItem;
		}

		/// <summary>
		/// The default CreateActiveItem returns SourceItem, so the source and working item are the
		/// same object and this default does nothing. An override that returns a separate copy must
		/// also override CopyItem, or Handle and Apply throw.
		/// </summary>
		protected virtual void CopyItem(TItem src, TItem dest)
		{
			if(!ReferenceEquals(src, dest))
				throw new NotImplementedException();
		}

		protected void StartTracking(DataContractBase item)
		{
			if(!TrackedObjects.Contains(item))
			{
				TrackedObjects.Add(item);
				item.PropertyChanged += TrackedObject_PropertyChanged;
			}
		}

		protected void StopTracking(DataContractBase item)
		{
			if(TrackedObjects.Contains(item))
			{
				item.PropertyChanged -= TrackedObject_PropertyChanged;
				TrackedObjects.Remove(item);
			}
		}

		protected void StopTrackingAll()
		{
			foreach(var trackedObj in TrackedObjects)
			{
				trackedObj.PropertyChanged -= TrackedObject_PropertyChanged;
			}
			TrackedObjects.Clear();
		}

		private void TrackedObject_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if(EditMode == EditModeEnum.Update)
			{
				NotifyOfPropertyChange(() => CanApply);
			}
		}

		public virtual bool CanEdit
		{
			get { return ActiveItem != null && editMode == EditModeEnum.Display; }
		}

		public bool CanApply
		{
			get
			{
				if((editMode == EditModeEnum.Create || editMode == EditModeEnum.Update))
				{
					return DataIsValid;
				}
				return false;
			}
		}

		public bool DataIsValid
		{
			get
			{
				// One tracked item with a non-empty Error makes the whole view invalid, whatever
				// the binding error count is.
				foreach(var item in TrackedObjects)
				{
					if(!string.IsNullOrEmpty(item.Error))
						return false;
				}
				return _bindingValidationErrors == 0;
			}
		}

		public bool CanCancel
		{
			get { return editMode == EditModeEnum.Create || editMode == EditModeEnum.Update; }
		}

		public EditModeEnum EditMode
		{
			get { return editMode; }
			private set
			{
				SetEditMode(value);
			}
		}

		public bool IsReadonly
		{
			get { return EditMode == EditModeEnum.Display || EditMode == EditModeEnum.Undefined; }
		}

		public void Edit()
		{
			if(ActiveItem != null && editMode == EditModeEnum.Display)
			{
				EditMode = EditModeEnum.Update;
			}
		}

		protected virtual void ApplyChangesAsync()
		{
		}

		public void Apply()
		{
			if(ActiveItem != null)
			{
				switch(editMode)
				{
					case EditModeEnum.Update:
						ApplyChanges();
						break;
				}
			}
		}

		protected virtual void OnCancelChanges()
		{
		}

		public void Cancel()
		{
			switch(editMode)
			{
				case EditModeEnum.Update:
					CancelChanges();
					break;
			}
		}

		/// <summary>
		/// Closing prompts only while in Create or Update mode with an item present; otherwise the
		/// callback receives true at once.
		/// </summary>
		public override void CanClose(Action<bool> callback)
		{
			if(ActiveItem != null && CanCancel)
			{
				DoCloseCheck(Dialogs, callback);
			}
			else
			{
				callback(true);
			}
		}

		public IResult GetShutdownTask()
		{
			// Only Update mode yields a task, and the close strategy filters out null tasks, so a
			// view in Create mode does not hold up shutdown.
			if(ActiveItem != null && EditMode == EditModeEnum.Update)
			{
				return new ApplicationCloseCheck(this, DoCloseCheck);
			}
			return null;
		}

		protected virtual void DoCloseCheck(IDialogManager dialogs, Action<bool> callback)
		{
			dialogs.ShowMessageBox("You have unsaved data. Are you sure you want to close this view? All changes will be lost.", "Unsaved Data", MessageBoxOptions.YesNo, box => callback(box.WasSelected(MessageBoxOptions.Yes)));
		}

		protected override void OnActivate()
		{
			base.OnActivate();
			EventAggregator.Subscribe(this);
		}

		protected override void OnDeactivate(bool close)
		{
			EventAggregator.Unsubscribe(this);
			base.OnDeactivate(close);
		}

		private void ApplyChanges()
		{
			// The mode switches to Display before the copy back, so IsReadonly is true and
			// CanApply is false before the subclass hook runs.
			EditMode = EditModeEnum.Display;

			CopyItem(ActiveItem, SourceItem);

			ApplyChangesAsync();
		}

		private void CancelChanges()
		{
			EditMode = EditModeEnum.Display;

			OnCancelChanges();
		}

		public void Handle(ItemActivationEvent<TItem> message)
		{
			SourceItem = message.EventArgs.Item;

			// A null item in the event clears ActiveItem without calling CreateActiveItem or
			// CopyItem.
			TItem activeItem = null;

			if(SourceItem != null)
			{
				activeItem = CreateActiveItem();
				CopyItem(SourceItem, activeItem);
			}
			ActiveItem = activeItem;

			// Forcing the change publishes the mode event even when the part was already in
			// Display.
			SetEditMode(EditModeEnum.Display, true);

			NotifyOfPropertyChange(() => ActiveItem);
		}

		protected void SetEditMode(EditModeEnum value, bool activating = false)
		{
			if(activating || !editMode.Equals(value))
			{
				// The event carries the old mode, so it is published before the field is assigned.
				// The a => a() marshaller runs delivery directly on the calling thread.
				EventAggregator.Publish(new EditModeChangedEvent(this, new EditModeChangedEventArgs(editMode, value)), a => a());
				editMode = value;
				EditModeChanged();
			}
		}

		protected void EditModeChanged()
		{
			NotifyOfPropertyChange(() => EditMode);
			NotifyOfPropertyChange(() => IsReadonly);
			NotifyOfPropertyChange(() => CanEdit);
			NotifyOfPropertyChange(() => CanApply);
			NotifyOfPropertyChange(() => CanCancel);
		}
	}
}
