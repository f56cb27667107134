/*
 * Loads the current data block for a meter point once its activation succeeds. The base class
 * raises ActivationProcessed, and the handler wired in the constructor takes the active item's Id.
 * It runs a one-step Caliburn coroutine whose single result calls ReadCurrentBlockAsync on the
 * meter point service client, then passes the completed event args to OnReadCurrentBlockCompleted.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Features.MeterPoints.Interfaces;
using Osprey.Light.Client.Framework;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public class MeterPointRealTimeViewModel : DetailViewPart<MeterPoint>, IMeterPointRealTimeViewModel
    {
        #region Constructor

        [ImportingConstructor]
        public MeterPointRealTimeViewModel(IEventAggregator events)
            : base(events)
        {
            ActivationProcessed += OnItemActivationProcessed;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Explicit interface implementation that reads and writes the same ActiveItem the base
        /// class holds, so callers through the interface and through the base see one value.
        /// </summary>
        MeterPoint IMeterPointRealTimeViewModel.ActiveItem
        {
            get { return ActiveItem; }
            set { ActiveItem = value; }
        }

        #endregion

        #region Protected Methods

        protected override void OnActivate()
        {
            base.OnActivate();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        #endregion

        #region Private Methods
        private void OnItemActivationProcessed(object sender, ActivationProcessedEventArgs e)
        {
            // Nothing is loaded when activation reports failure. Exceptions thrown synchronously
            // while starting the load, such as reading Id from a null ActiveItem, are shown in an
            // error dialog.
            try
            {
                if (e.Success)
                    Load(ActiveItem.Id);
            }
            catch (Exception x)
            {
                ErrorHelper.ShowErrorDialog(x);
            }
        }

        private void Load(int meterPointId)
        {
            var coroutine = new List<IResult> { GetMetersCoroutine(meterPointId) }.GetEnumerator();
            Coroutine.BeginExecute(coroutine);
        }

        private IResult GetMetersCoroutine(int meterPointId)
        {
            return new WebServiceResult<MeterPointServiceClient, ReadCurrentBlockCompletedEventArgs>(s => s.ReadCurrentBlockAsync(meterPointId), OnReadCurrentBlockCompleted);
        }

        private void OnReadCurrentBlockCompleted(ReadCurrentBlockCompletedEventArgs e)
        {
        }

        #endregion
    }
}
